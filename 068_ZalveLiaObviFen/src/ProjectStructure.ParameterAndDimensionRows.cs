/*
 * Defines part of a typed ADO.NET DataSet: strongly typed row classes that read and write the
 * cells of their tables, plus the start of the table class for the Defines table. Each row class
 * caches its owning typed table once, in its constructor, and reaches every cell through that
 * table's column objects. Value getters cast the stored object and turn a failed cast from DBNull
 * into a StrongTypingException, so callers should test the matching Is...Null method first. Parent
 * and child rows are found through relations looked up by name. Three row classes lazily attach a
 * wrapper object bound back to the row, and the Defines table reports its key constraints through
 * the Acf constraint interface.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows;
using ZalveLia.Acf.Aam;
using ZalveLia.Acf.DataImport;
using ZalveLia.Acf.Fieldbus.Aam;
using ZalveLia.Acf.Grammars;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Build;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.Workbench.Aam;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.ObviFen
{
#pragma warning disable 1591

    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class Functions_and_FB_ParametersRow : global::System.Data.DataRow, IIsa5PersistIdProvider, IIsa5LibraryReferentRow, global::System.IDisposable {
            /// <summary>
            /// Reads the nullable StringSize cell. Worked case: if the cell holds DBNull,
            /// IsStringSizeNull returns true and this getter throws StrongTypingException with the
            /// InvalidCastException as its inner exception; if the cell holds 32, the getter
            /// returns 32.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int StringSize {
                get {
                    try {
                        // The column indexer returns object. The unboxing cast succeeds only when
                        // the stored value is a boxed int, so a DBNull cell fails here instead of
                        // yielding a default such as 0.
                        return ((int)(this[this.tableFunctions_and_FB_Parameters.StringSizeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // The wrapping keeps the original cast failure as the inner exception and
                        // adds the column and table names. This is what a caller sees when a null
                        // check was skipped.
                        throw new global::System.Data.StrongTypingException("The value for column \'StringSize\' in table \'Functions and FB Parameters\' is D" +
                                "BNull.", e);
                    }
                }
                // The assignment goes through the DataRow change machinery, so row-changing events
                // and column constraints apply as they do for any other edit.
                set {
                    this[this.tableFunctions_and_FB_Parameters.StringSizeColumn] = value;
                }
            }
            
            /// <summary>
            /// Follows the same read pattern as StringSize: a DBNull cell throws
            /// StrongTypingException, so check IsRefParamInstanceNull before reading.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefParamInstance {
                get {
                    try {
                        // The cast needs a boxed int. Any other stored type, DBNull included, ends
                        // in the catch below.
                        return ((int)(this[this.tableFunctions_and_FB_Parameters.RefParamInstanceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefParamInstance\' in table \'Functions and FB Parameters\'" +
                                " is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.RefParamInstanceColumn] = value;
                }
            }
            
            /// <summary>
            /// InitValue is a string column, but DBNull still fails the cast to string. An unset
            /// value therefore throws here instead of returning null; use IsInitValueNull to tell
            /// an empty string apart from no value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string InitValue {
                get {
                    try {
                        // An empty string passes this cast and is returned as is; only a
                        // non-string value such as DBNull throws.
                        return ((string)(this[this.tableFunctions_and_FB_Parameters.InitValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'InitValue\' in table \'Functions and FB Parameters\' is D" +
                                "BNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.InitValueColumn] = value;
                }
            }
            
            /// <summary>
            /// Integer reference column with the same DBNull behavior as the other int getters;
            /// test IsRefLibraryNull before reading.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefLibrary {
                get {
                    try {
                        return ((int)(this[this.tableFunctions_and_FB_Parameters.RefLibraryColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefLibrary\' in table \'Functions and FB Parameters\' is " +
                                "DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.RefLibraryColumn] = value;
                }
            }
            
            /// <summary>
            /// Navigates to the parent POU row through the relation named
            /// POUs_FunctionsAndFBParameters_RefPOUs. The name must match the registered relation
            /// exactly, because the lookup is by string on each access.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProjectStructure.POUsRow POUsRow {
                get {
                    // GetParentRow returns null when no parent row matches this row's key, so
                    // callers must handle a null result.
                    return ((ProjectStructure.POUsRow)(this.GetParentRow(this.Table.ParentRelations["POUs_FunctionsAndFBParameters_RefPOUs"])));
                }
                set {
                    // Setting the parent copies the parent's key values into this row's child
                    // columns of the relation, which changes the same cell that a direct write of
                    // the reference column would change.
                    this.SetParentRow(value, this.Table.ParentRelations["POUs_FunctionsAndFBParameters_RefPOUs"]);
                }
            }
            
            /// <summary>
            /// Every Is...Null and Set...Null pair below works the same way: the test asks
            /// DataRow.IsNull about one column, and the setter stores Convert.DBNull, which is
            /// DBNull.Value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefPOUsNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.RefPOUsColumn);
            }
            
            /// <summary>
            /// Once DBNull is stored, later reads of the matching typed property throw. If the
            /// column disallows nulls, the assignment itself fails instead.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefPOUsNull() {
                this[this.tableFunctions_and_FB_Parameters.RefPOUsColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Returns true only for DBNull; a stored empty string counts as not null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.NameColumn);
            }
            
            /// <summary>
            /// After this call, reading Name through the typed property throws until a new value is
            /// assigned.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableFunctions_and_FB_Parameters.NameColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Lets a caller tell an unset Order from a stored value before reading it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.OrderColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNull() {
                this[this.tableFunctions_and_FB_Parameters.OrderColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Returns true when the RefDefType reference cell holds DBNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDefTypeNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.RefDefTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDefTypeNull() {
                this[this.tableFunctions_and_FB_Parameters.RefDefTypeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for the RefParDirection reference column.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefParDirectionNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.RefParDirectionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefParDirectionNull() {
                this[this.tableFunctions_and_FB_Parameters.RefParDirectionColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Returns true when ShortName holds DBNull; as with Name, an empty string is not null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsShortNameNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.ShortNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetShortNameNull() {
                this[this.tableFunctions_and_FB_Parameters.ShortNameColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for the Extend column.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExtendNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.ExtendColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExtendNull() {
                this[this.tableFunctions_and_FB_Parameters.ExtendColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for the NbMaxExtend column.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNbMaxExtendNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.NbMaxExtendColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNbMaxExtendNull() {
                this[this.tableFunctions_and_FB_Parameters.NbMaxExtendColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for the SingleTextLine column.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableFunctions_and_FB_Parameters.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Pairs with the StringSize getter above: a false result means the getter returns a
            /// value instead of throwing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStringSizeNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.StringSizeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStringSizeNull() {
                this[this.tableFunctions_and_FB_Parameters.StringSizeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Pairs with the RefParamInstance getter: check this before reading to avoid the
            /// StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefParamInstanceNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.RefParamInstanceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefParamInstanceNull() {
                this[this.tableFunctions_and_FB_Parameters.RefParamInstanceColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Pairs with the InitValue getter; true means no string is stored, not even an empty
            /// one.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInitValueNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.InitValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInitValueNull() {
                this[this.tableFunctions_and_FB_Parameters.InitValueColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Pairs with the RefLibrary getter; check this before reading it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefLibraryNull() {
                return this.IsNull(this.tableFunctions_and_FB_Parameters.RefLibraryColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefLibraryNull() {
                this[this.tableFunctions_and_FB_Parameters.RefLibraryColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Returns the dimension rows whose parent is this parameter row. It uses the relation
            /// FunctionsAndFBParameters_FFBParametersDimension_RefParameter, the same name the
            /// dimension row uses to find its parent.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProjectStructure.FFB_parameters_dimensionRow[] GetFFB_parameters_dimensionRows() {
                // The two string parts form one relation name at compile time. The collection
                // indexer returns null when no relation has that name, and this test catches that
                // case.
                if ((this.Table.ChildRelations["FunctionsAndFBParameters_FFBParametersDimension_RefPa" +
                        "rameter"] == null)) {
                    // Without the relation, the caller gets an empty array instead of null, so a
                    // loop over the result needs no null check.
                    return new FFB_parameters_dimensionRow[0];
                }
                else {
                    // GetChildRows collects the matching child rows. The cast to the typed array
                    // requires the child table to produce arrays of FFB_parameters_dimensionRow.
                    return ((FFB_parameters_dimensionRow[])(base.GetChildRows(this.Table.ChildRelations["FunctionsAndFBParameters_FFBParametersDimension_RefPa" +
                                "rameter"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class FFB_parameters_dimensionRow : global::System.Data.DataRow {
            /// <summary>
            /// Lazily created wrapper bound to this row. It stays null until the first GetWrapper
            /// call, and again after ResetWrapper.
            /// </summary>
            private Isa5ParameterDimension _wrapper;

            /// <summary>
            /// Typed view of the owning table, cached once by the constructor so the column
            /// accessors do not cast Table on each use.
            /// </summary>
            private FFB_parameters_dimensionDataTable tableFFB_parameters_dimension;

            /// <summary>
            /// Sets defaults on a new row: only Order is set here, to 0. Other columns are not
            /// touched by this method.
            /// </summary>
            internal void SetInitialValues() {
                // With Order set to 0, the Order getter returns 0 on such a row instead of
                // throwing on DBNull.
                this.Order = 0;
            }

            /// <summary>
            /// Creates the wrapper, hands it this row through SetRow, stores it in _wrapper and
            /// returns it. In this code it is reached only from GetWrapper when no wrapper exists
            /// yet.
            /// </summary>
            private Isa5ParameterDimension InitializeWrapper()
            {
                _wrapper = new Isa5ParameterDimension();
                // Binding happens before the wrapper is cached and returned, so any wrapper
                // GetWrapper hands out already refers to this row.
                _wrapper.SetRow(this);
                return _wrapper;
            }
            /// <summary>
            /// Drops the cached wrapper, so the next GetWrapper call builds and binds a new
            /// instance instead of reusing the old one.
            /// </summary>
            private void ResetWrapper() { _wrapper = null; }
            /// <summary>
            /// Worked case: the first call finds _wrapper null and creates wrapper A; the second
            /// call returns A; after ResetWrapper, the third call creates wrapper B.
            /// </summary>
            internal Isa5ParameterDimension GetWrapper() { return this._wrapper ?? this.InitializeWrapper(); }

            /// <summary>
            /// Takes the DataRowBuilder the table supplies when it creates a row. The constructor
            /// body only records the typed owning table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FFB_parameters_dimensionRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // The cast succeeds only when the row belongs to an
                // FFB_parameters_dimensionDataTable, and every column accessor below depends on
                // this field.
                this.tableFFB_parameters_dimension = ((FFB_parameters_dimensionDataTable)(this.Table));
            }
            
            /// <summary>
            /// Integer key of the owning parameter row. A DBNull cell throws StrongTypingException,
            /// so check IsRefParameterNull first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefParameter {
                get {
                    try {
                        // The unboxing cast needs a boxed int; DBNull lands in the catch below.
                        return ((int)(this[this.tableFFB_parameters_dimension.RefParameterColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefParameter\' in table \'FFB parameters dimension\' is DB" +
                                "Null.", e);
                    }
                }
                set {
                    this[this.tableFFB_parameters_dimension.RefParameterColumn] = value;
                }
            }
            
            /// <summary>
            /// Start value of this dimension row. Like End, a DBNull cell throws on read instead of
            /// returning 0.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Start {
                get {
                    try {
                        return ((int)(this[this.tableFFB_parameters_dimension.StartColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Start\' in table \'FFB parameters dimension\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFFB_parameters_dimension.StartColumn] = value;
                }
            }
            
            /// <summary>
            /// End value of this dimension row. It is read and written independently of Start, and
            /// no relation between the two is enforced here.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int End {
                get {
                    try {
                        return ((int)(this[this.tableFFB_parameters_dimension.EndColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'End\' in table \'FFB parameters dimension\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFFB_parameters_dimension.EndColumn] = value;
                }
            }
            
            /// <summary>
            /// SetInitialValues sets Order to 0, so a row prepared that way reads 0 here instead of
            /// throwing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tableFFB_parameters_dimension.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'FFB parameters dimension\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFFB_parameters_dimension.OrderColumn] = value;
                }
            }
            
            /// <summary>
            /// Inverse of GetFFB_parameters_dimensionRows on the parameter row. Both use the
            /// relation name FunctionsAndFBParameters_FFBParametersDimension_RefParameter, so
            /// renaming it means changing both places together.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProjectStructure.Functions_and_FB_ParametersRow Functions_and_FB_ParametersRow {
                get {
                    // Returns null when no parameter row has a key matching this row's reference.
                    return ((ProjectStructure.Functions_and_FB_ParametersRow)(this.GetParentRow(this.Table.ParentRelations["FunctionsAndFBParameters_FFBParametersDimension_RefParameter"])));
                }
                set {
                    // Re-parenting writes the new parent's key into this row, which changes the
                    // value RefParameter returns.
                    this.SetParentRow(value, this.Table.ParentRelations["FunctionsAndFBParameters_FFBParametersDimension_RefParameter"]);
                }
            }
            
            /// <summary>
            /// Check this before reading RefParameter; true means no parent reference is stored.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefParameterNull() {
                return this.IsNull(this.tableFFB_parameters_dimension.RefParameterColumn);
            }
            
            /// <summary>
            /// Clearing the reference leaves the parent accessor with no key to match.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefParameterNull() {
                this[this.tableFFB_parameters_dimension.RefParameterColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for Start; check it before reading Start.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStartNull() {
                return this.IsNull(this.tableFFB_parameters_dimension.StartColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStartNull() {
                this[this.tableFFB_parameters_dimension.StartColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for End; check it before reading End.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEndNull() {
                return this.IsNull(this.tableFFB_parameters_dimension.EndColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEndNull() {
                this[this.tableFFB_parameters_dimension.EndColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Returns true after SetOrderNull, even on a row that SetInitialValues had set to 0.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNull() {
                return this.IsNull(this.tableFFB_parameters_dimension.OrderColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNull() {
                this[this.tableFFB_parameters_dimension.OrderColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class DimensionRow : global::System.Data.DataRow {
            /// <summary>
            /// Lazily created wrapper for this symbol dimension row, managed by InitializeWrapper,
            /// ResetWrapper and GetWrapper in the same way as in the parameter dimension row.
            /// </summary>
            private Isa5SymbolDimension _wrapper;

            /// <summary>
            /// Typed owning table, cached by the constructor for the column accessors.
            /// </summary>
            private DimensionDataTable tableDimension;

            /// <summary>
            /// Gives a new row a fresh s_GUID and an Order of 0. Each call generates a new GUID, so
            /// calling it twice on one row replaces the row's GUID value.
            /// </summary>
            internal void SetInitialValues() {
                // Guid.NewGuid produces a random identifier, so two rows set up this way get
                // different values.
                this.s_GUID = System.Guid.NewGuid();
                this.Order = 0;
            }

            /// <summary>
            /// Creates the wrapper and binds it to this row. In this code it is reached only
            /// through GetWrapper when _wrapper is null.
            /// </summary>
            private Isa5SymbolDimension InitializeWrapper()
            {
                _wrapper = new Isa5SymbolDimension();
                // Binding precedes the return, so the cached wrapper always refers to this row.
                _wrapper.SetRow(this);
                return _wrapper;
            }
            /// <summary>
            /// Clears the cache so the next GetWrapper call builds a new wrapper.
            /// </summary>
            private void ResetWrapper() { _wrapper = null; }
            /// <summary>
            /// Returns the cached wrapper, or builds one on first use.
            /// </summary>
            internal Isa5SymbolDimension GetWrapper() { return this._wrapper ?? this.InitializeWrapper(); }
            
            /// <summary>
            /// Records the typed owning table; the cast fails if the row's table is not a
            /// DimensionDataTable.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal DimensionRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableDimension = ((DimensionDataTable)(this.Table));
            }
            
            /// <summary>
            /// Unlike the other typed getters, this one has no catch, so a DBNull cell surfaces as
            /// a plain InvalidCastException instead of a StrongTypingException. SetInitialValues
            /// fills the column, so rows prepared that way read normally.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid s_GUID {
                get {
                    // The unboxing cast needs a boxed Guid in the cell.
                    return ((global::System.Guid)(this[this.tableDimension.s_GUIDColumn]));
                }
                set {
                    this[this.tableDimension.s_GUIDColumn] = value;
                }
            }
            
            /// <summary>
            /// Integer reference to the owning symbol row; read it only after IsRefSymbolsNull
            /// returns false.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefSymbols {
                get {
                    try {
                        return ((int)(this[this.tableDimension.RefSymbolsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefSymbols\' in table \'Dimension\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDimension.RefSymbolsColumn] = value;
                }
            }
            
            /// <summary>
            /// Start value of this dimension; a DBNull cell throws StrongTypingException on read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Start {
                get {
                    try {
                        return ((int)(this[this.tableDimension.StartColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Start\' in table \'Dimension\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDimension.StartColumn] = value;
                }
            }
            
            /// <summary>
            /// End value; follows the same read rule as Start.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int End {
                get {
                    try {
                        return ((int)(this[this.tableDimension.EndColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'End\' in table \'Dimension\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDimension.EndColumn] = value;
                }
            }
            
            /// <summary>
            /// Set to 0 by SetInitialValues, so new rows prepared that way read 0.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tableDimension.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Dimension\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDimension.OrderColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent symbol row, found through the relation Symbols_Dimension_RefSymbols; returns
            /// null when no symbol row matches. Setting it writes the parent's key into this row.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProjectStructure.SymbolsRow SymbolsRow {
                get {
                    return ((ProjectStructure.SymbolsRow)(this.GetParentRow(this.Table.ParentRelations["Symbols_Dimension_RefSymbols"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Symbols_Dimension_RefSymbols"]);
                }
            }
            
            /// <summary>
            /// True when RefSymbols holds DBNull. In that case SymbolsRow has no key to look up.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefSymbolsNull() {
                return this.IsNull(this.tableDimension.RefSymbolsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefSymbolsNull() {
                // After this call, reading RefSymbols throws until a value is stored again.
                this[this.tableDimension.RefSymbolsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStartNull() {
                return this.IsNull(this.tableDimension.StartColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStartNull() {
                this[this.tableDimension.StartColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEndNull() {
                return this.IsNull(this.tableDimension.EndColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEndNull() {
                this[this.tableDimension.EndColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNull() {
                return this.IsNull(this.tableDimension.OrderColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNull() {
                this[this.tableDimension.OrderColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Array_type_dimensionRow : global::System.Data.DataRow {
            /// <summary>
            /// Lazily created wrapper for this array dimension row, managed the same way as in the
            /// other dimension rows.
            /// </summary>
            private Isa5ArrayDimension _wrapper;

            private Array_type_dimensionDataTable tableArray_type_dimension;

            /// <summary>
            /// Defaults for a new row: a fresh s_GUID, RefField 0 and Order 0. Columns not named
            /// here are not touched by this method.
            /// </summary>
            internal void SetInitialValues() {
                this.s_GUID = System.Guid.NewGuid();
                // RefField gets 0 instead of DBNull, so its getter returns 0 on a new row instead
                // of throwing.
                this.RefField = 0;
                this.Order = 0;
            }

            /// <summary>
            /// Creates the wrapper and binds it to this row; in this code GetWrapper is its only
            /// caller.
            /// </summary>
            private Isa5ArrayDimension InitializeWrapper()
            {
                _wrapper = new Isa5ArrayDimension();
                _wrapper.SetRow(this);
                return _wrapper;
            }
            /// <summary>
            /// Forgets the wrapper so the next GetWrapper call makes a new one.
            /// </summary>
            private void ResetWrapper() { _wrapper = null; }
            /// <summary>
            /// Returns the existing wrapper, or creates and caches one on first call.
            /// </summary>
            internal Isa5ArrayDimension GetWrapper() { return this._wrapper ?? this.InitializeWrapper(); }

            /// <summary>
            /// Records the typed owning table; the cast fails if the row belongs to any other table
            /// type.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Array_type_dimensionRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableArray_type_dimension = ((Array_type_dimensionDataTable)(this.Table));
            }
            
            /// <summary>
            /// Here s_GUID has the usual catch, so DBNull raises StrongTypingException, and
            /// Iss_GUIDNull below can test for it first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid s_GUID {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableArray_type_dimension.s_GUIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'s_GUID\' in table \'Array type dimension\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableArray_type_dimension.s_GUIDColumn] = value;
                }
            }
            
            /// <summary>
            /// Integer reference to the owning definition type row; check IsRefDefTypeNull before
            /// reading.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDefType {
                get {
                    try {
                        return ((int)(this[this.tableArray_type_dimension.RefDefTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'Array type dimension\' is DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.tableArray_type_dimension.RefDefTypeColumn] = value;
                }
            }
            
            /// <summary>
            /// Reads 0 on rows prepared by SetInitialValues.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefField {
                get {
                    try {
                        return ((int)(this[this.tableArray_type_dimension.RefFieldColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefField\' in table \'Array type dimension\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableArray_type_dimension.RefFieldColumn] = value;
                }
            }
            
            /// <summary>
            /// Start value of this array dimension; a DBNull cell throws on read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Start {
                get {
                    try {
                        return ((int)(this[this.tableArray_type_dimension.StartColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Start\' in table \'Array type dimension\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableArray_type_dimension.StartColumn] = value;
                }
            }
            
            /// <summary>
            /// End value of this array dimension; it follows the same read rule as Start.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int End {
                get {
                    try {
                        return ((int)(this[this.tableArray_type_dimension.EndColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'End\' in table \'Array type dimension\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableArray_type_dimension.EndColumn] = value;
                }
            }
            
            /// <summary>
            /// Reads 0 on rows prepared by SetInitialValues.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tableArray_type_dimension.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Array type dimension\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableArray_type_dimension.OrderColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent definition type row, found through
            /// DefinitionType_ArrayTypeDimension_RefDefType. It returns null when no row matches,
            /// and setting it writes the parent's key into this row.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProjectStructure.Definition_typeRow Definition_typeRow {
                get {
                    return ((ProjectStructure.Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["DefinitionType_ArrayTypeDimension_RefDefType"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["DefinitionType_ArrayTypeDimension_RefDefType"]);
                }
            }
            
            /// <summary>
            /// Lets callers test s_GUID before reading it, since the getter throws on DBNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Iss_GUIDNull() {
                return this.IsNull(this.tableArray_type_dimension.s_GUIDColumn);
            }
            
            /// <summary>
            /// Once the GUID is cleared, the s_GUID getter throws until a new value is stored.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Sets_GUIDNull() {
                this[this.tableArray_type_dimension.s_GUIDColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for the reference used by Definition_typeRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDefTypeNull() {
                return this.IsNull(this.tableArray_type_dimension.RefDefTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDefTypeNull() {
                this[this.tableArray_type_dimension.RefDefTypeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Returns false on rows prepared by SetInitialValues, which store 0 in RefField.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefFieldNull() {
                return this.IsNull(this.tableArray_type_dimension.RefFieldColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefFieldNull() {
                this[this.tableArray_type_dimension.RefFieldColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for Start; check it before reading Start.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStartNull() {
                return this.IsNull(this.tableArray_type_dimension.StartColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStartNull() {
                this[this.tableArray_type_dimension.StartColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEndNull() {
                return this.IsNull(this.tableArray_type_dimension.EndColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEndNull() {
                this[this.tableArray_type_dimension.EndColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for Order; returns false on rows prepared by SetInitialValues.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNull() {
                return this.IsNull(this.tableArray_type_dimension.OrderColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNull() {
                this[this.tableArray_type_dimension.OrderColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class DefinesDataTable : global::System.Data.TypedTableBase<DefinesRow>, IAcfDataConstraintSource {
            
            /// <summary>
            /// Backing field for RefDefineColumn, the column the primary key constraint below is
            /// built on.
            /// </summary>
            private global::System.Data.DataColumn columnRefDefine;
            
            /// <summary>
            /// Backing field for NameColumn, the column the relevant key constraint uses.
            /// </summary>
            private global::System.Data.DataColumn columnName;
            
            private global::System.Data.DataColumn columnDefine;
            
            private global::System.Data.DataColumn columnSingleTextLine;
            
            private global::System.Data.DataColumn columnOrder;
            
            /// <summary>
            /// Backing field for RefTypeAccessColumn.
            /// </summary>
            private global::System.Data.DataColumn columnRefTypeAccess;

            /// <summary>
            /// Defines the primary key constraint, consisting of the columns <see cref="RefDefineColumn"/>
            /// </summary>
            /// <remarks>
            /// Implementation of <see cref="IAcfDataConstraintSource.PrimaryKeyConstraint"/>.
            /// </remarks>
            public AcfDataPrimaryKeyConstraint PrimaryKeyConstraint
            {
                // Builds a new constraint object on each read, over RefDefineColumn alone, so two
                // reads never return the same instance.
                get
                {
                    // The column array holds only RefDefine, so the primary key covers that single
                    // column. The boolean argument is passed to the constraint unchanged.
                    return new AcfDataPrimaryKeyConstraint(this, true, new global::System.Data.DataColumn[] { RefDefineColumn });
                }
            }

            /// <summary>
            /// Defines the foreign key constraints of this table.
            /// </summary>
            /// <remarks>
            /// Implementation of <see cref="IAcfDataConstraintSource.ForeignKeyConstraints"/>.
            /// </remarks>
            public AcfDataForeignKeyConstraint[] ForeignKeyConstraints
            {
                // No array is built here; the value comes from a shared member of
                // ProjectStructure.
                get
                {
                    // Returns the shared ProjectStructure.NoForeignKeyConstraint value instead of
                    // allocating an array on each call.
                    return ProjectStructure.NoForeignKeyConstraint;
                }
            }

            /// <summary>
            /// Defines the relevant key constraint, consisting of the columns <see cref="NameColumn"/>
            /// </summary>
            /// <remarks>
            /// Implementation of <see cref="IAcfDataConstraintSource.RelevantKeyConstraint"/>.
            /// </remarks>
            public AcfDataRelevantKeyConstraint RelevantKeyConstraint
            {
                // Like the primary key, this creates a new constraint object on each read, here
                // over Name alone.
                get
                {
                    // The relevant key uses only NameColumn, and it is independent of the
                    // RefDefine primary key.
                    return new AcfDataRelevantKeyConstraint(this, new global::System.Data.DataColumn[] { NameColumn });
                }
            }

            /// <summary>
            /// Creates an empty table named "Defines".
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DefinesDataTable() {
                this.TableName = "Defines";
                // BeginInit and EndInit bracket the InitClass call, so InitClass runs while the
                // table is marked as initializing.
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Builds a table that takes over another table's settings. This body copies only the
            /// name, case sensitivity, locale, namespace, prefix and minimum capacity, and copies
            /// no columns or rows.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal DefinesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // table.DataSet is dereferenced here, so the source table must belong to a
                // DataSet. CaseSensitive is copied only when the source differs from its DataSet.
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their ToString names. For example, en-US on both the
                // table and its DataSet leaves Locale at its default.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                // Namespace follows the same rule: it is copied only when the source table's
                // namespace differs from its DataSet's.
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied in every case, with no comparison.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            /// <summary>
            /// Serialization constructor: the base DataTable constructor reads info and context,
            /// then InitVars runs.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected DefinesDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                // This is the only step after the base call, so the column properties depend on
                // what InitVars sets.
                this.InitVars();
            }
            
            /// <summary>
            /// Read-only access to the RefDefine column, which the primary key constraint uses.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefDefineColumn {
                get {
                    return this.columnRefDefine;
                }
            }
            
            /// <summary>
            /// Read-only access to the Name column, which the relevant key constraint uses.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NameColumn {
                get {
                    return this.columnName;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefineColumn {
                get {
                    return this.columnDefine;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SingleTextLineColumn {
                get {
                    return this.columnSingleTextLine;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn OrderColumn {
                get {
                    return this.columnOrder;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefTypeAccessColumn {
                get {
                    return this.columnRefTypeAccess;
                }
            }
            
            /// <summary>
            /// Hidden from property browsers. It returns the number of rows in Rows, which includes
            /// rows marked deleted but not yet accepted.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// Typed indexer over Rows. The index must lie between 0 and Count minus 1, or Rows
            /// throws IndexOutOfRangeException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DefinesRow this[int index] {
                get {
                    return ((DefinesRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// Typed row events for handlers of type DefinesRowChangeEventHandler. Changing and
            /// Changed pair with Deleting and Deleted below.
            /// </summary>
            public event DefinesRowChangeEventHandler DefinesRowChanging;
            
            public event DefinesRowChangeEventHandler DefinesRowChanged;
            
            /// <summary>
            /// Deletion counterparts of the change events above, with the same handler type.
            /// </summary>
            public event DefinesRowChangeEventHandler DefinesRowDeleting;
            
            public event DefinesRowChangeEventHandler DefinesRowDeleted;
        }
    }

#pragma warning restore 1591
}
