/*
 * Extends a typed DataSet with five row classes: target code, groups, interrupts, interrupt
 * instances and user-defined system variable instances. Each row caches its typed table and reads
 * and writes columns through it. A getter turns a DBNull cast failure into StrongTypingException,
 * and parent rows are reached through named relations. Each row also creates one wrapper object on
 * first request, hands itself to it through SetRow, and keeps it until ResetWrapper clears the
 * cache. The dataset part adds ShouldSerialize methods that return false, a handler that reruns
 * InitVars when a table is removed, and a static method that adds this dataset's schema to an
 * XmlSchemaSet unless a byte comparison finds it already there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Data;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Resources;
using System.Collections;
using System.Security.Permissions;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.DataImport;
using ZalveLia.Acf.Fieldbus.Aam;
using ZalveLia.Acf.Grammars;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Aam;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Viewpoints.Dictionary;
using ZalveLia.Workbench.Aam;
using System.ComponentModel.Design.Serialization;
using System.Xml.Linq;
using EnvDTE;
namespace ZalveLia.ObviFen {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : DataSet {

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Code_for_targetRow : DataRow {
            
            /// <summary>
            /// Cached wrapper for this row. It stays null until GetWrapper first asks for it and
            /// returns to null after ResetWrapper.
            /// </summary>
            private Isa5TargetCodeType _wrapper;
            
            /// <summary>
            /// Typed view of this.Table, set once in the constructor, so every column accessor can
            /// reach its DataColumn without a cast.
            /// </summary>
            private Code_for_targetDataTable tableCode_for_target;

            #region Wrapper methods
            
            /// <summary>
            /// Builds the wrapper, passes this row to it through SetRow, and stores it in _wrapper
            /// before returning it. Any later GetWrapper call therefore gets this same instance.
            /// </summary>
            private Isa5TargetCodeType InitializeWrapper()
            {
                _wrapper = new Isa5TargetCodeType();
                _wrapper.SetRow(this);
                return (_wrapper);
            }
            
            /// <summary>
            /// Drops the cached wrapper. The next GetWrapper builds a new one. Code that still
            /// holds the old instance keeps it, but GetWrapper will no longer return it.
            /// </summary>
            internal void ResetWrapper()
            {
                _wrapper = null;
            }
            
            /// <summary>
            /// Lazy accessor. The first call finds _wrapper null and runs InitializeWrapper. Later
            /// calls return the cached object until ResetWrapper runs. There is no locking around
            /// this check-then-create step.
            /// </summary>
            internal Isa5TargetCodeType GetWrapper()
            {
                return (_wrapper ?? InitializeWrapper());
            }
            #endregion
            
            /// <summary>
            /// Rows are built by the DataTable machinery from a DataRowBuilder. The constructor is
            /// internal, so code outside this assembly cannot create rows directly.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Code_for_targetRow(DataRowBuilder rb) : 
                    base(rb) {
                // The cast throws InvalidCastException if the row's table is not a
                // Code_for_targetDataTable, so this row type only works inside that table.
                this.tableCode_for_target = ((Code_for_targetDataTable)(this.Table));
            }
            
            /// <summary>
            /// Reads and writes the RefTarget column as an int. Example: if the column holds
            /// DBNull, the (int) cast fails with InvalidCastException, and the getter rethrows it
            /// as StrongTypingException with the original as the inner exception. To avoid the
            /// throw, call IsRefTargetNull first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefTarget {
                get {
                    try {
                        return ((int)(this[this.tableCode_for_target.RefTargetColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'RefTarget\' in table \'Code for target\' is DBNull.", e);
                    }
                }
                // Stores the boxed int through the DataRow indexer, so the normal column-changing
                // events and the table's constraints apply to the write.
                set {
                    this[this.tableCode_for_target.RefTargetColumn] = value;
                }
            }
            
            /// <summary>
            /// Same pattern as RefTarget: DBNull in RefTypeCode comes back as StrongTypingException
            /// rather than a default value, so check IsRefTypeCodeNull before reading.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefTypeCode {
                get {
                    try {
                        return ((int)(this[this.tableCode_for_target.RefTypeCodeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'RefTypeCode\' in table \'Code for target\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCode_for_target.RefTypeCodeColumn] = value;
                }
            }
            
            /// <summary>
            /// Navigates the relation named "Target_CodeForTarget_RefTarget". Reading returns the
            /// matching TargetRow, or null when this row's key matches no parent.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TargetRow TargetRow {
                get {
                    // The relation is looked up by name on each access, so the name here must
                    // match the one registered in the table's ParentRelations.
                    return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["Target_CodeForTarget_RefTarget"])));
                }
                set {
                    // SetParentRow copies the given parent's key values into this row's child
                    // columns for that relation. That is how a link is changed through the typed
                    // property.
                    this.SetParentRow(value, this.Table.ParentRelations["Target_CodeForTarget_RefTarget"]);
                }
            }
            
            /// <summary>
            /// True when RefTarget holds DBNull. This is the safe guard before reading the
            /// RefTarget property, whose getter throws in that case.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefTargetNull() {
                return this.IsNull(this.tableCode_for_target.RefTargetColumn);
            }
            
            /// <summary>
            /// Writes DBNull into RefTarget. Whether that is accepted depends on the column's
            /// AllowDBNull setting in the table definition.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefTargetNull() {
                this[this.tableCode_for_target.RefTargetColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null check for RefTypeCode, paired with SetRefTypeCodeNull below, following the same
            /// guard-before-read rule.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefTypeCodeNull() {
                return this.IsNull(this.tableCode_for_target.RefTypeCodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefTypeCodeNull() {
                this[this.tableCode_for_target.RefTypeCodeColumn] = System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class GroupRow : DataRow {
            
            /// <summary>
            /// Lazily created Isa5Tag wrapper for this group row. It is null until GetWrapper runs
            /// and again after ResetWrapper.
            /// </summary>
            private Isa5Tag _wrapper;
            
            /// <summary>
            /// Typed table reference, captured once in the constructor and used by every column
            /// accessor below.
            /// </summary>
            private GroupDataTable tableGroup;

            #region Wrapper methods
            
            /// <summary>
            /// Creates the Isa5Tag, gives it this row through SetRow, and caches it so repeated
            /// GetWrapper calls share one instance.
            /// </summary>
            private Isa5Tag InitializeWrapper()
            {
                _wrapper = new Isa5Tag();
                _wrapper.SetRow(this);
                return (_wrapper);
            }
            
            /// <summary>
            /// Clears the cached tag. The next GetWrapper builds a fresh one, and
            /// IsWrapperInitialized reports false until then.
            /// </summary>
            internal void ResetWrapper()
            {
                _wrapper = null;
            }
            
            /// <summary>
            /// Returns the cached tag, or builds it on the first call. Calling this method is what
            /// flips IsWrapperInitialized to true.
            /// </summary>
            internal Isa5Tag GetWrapper()
            {
                return (_wrapper ?? InitializeWrapper());
            }
            
            /// <summary>
            /// Lets callers test whether a tag already exists without triggering its creation,
            /// which GetWrapper would do. Example: a new row reports false, the same row after
            /// GetWrapper reports true, and after ResetWrapper it reports false again.
            /// </summary>
            internal bool IsWrapperInitialized()
            {
                return !(_wrapper == null);
            }
            #endregion
            
            /// <summary>
            /// Only the table machinery builds group rows. The cast ties this row type to
            /// GroupDataTable.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GroupRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableGroup = ((GroupDataTable)(this.Table));
            }
            
            /// <summary>
            /// RefGroup has no try/catch and no IsRefGroupNull helper in this class. If the column
            /// held DBNull, the InvalidCastException from the cast would reach the caller
            /// unwrapped.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefGroup {
                get {
                    return ((int)(this[this.tableGroup.RefGroupColumn]));
                }
                set {
                    this[this.tableGroup.RefGroupColumn] = value;
                }
            }
            
            /// <summary>
            /// RefResource may be DBNull. Reading it then raises StrongTypingException, so check
            /// IsRefResourceNull first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    try {
                        return ((int)(this[this.tableGroup.RefResourceColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'RefResource\' in table \'Group\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroup.RefResourceColumn] = value;
                }
            }
            
            /// <summary>
            /// String column. A DBNull value fails the (string) cast and is rethrown as
            /// StrongTypingException instead of returning null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableGroup.NameColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Name\' in table \'Group\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroup.NameColumn] = value;
                }
            }
            
            /// <summary>
            /// Same DBNull rule as Name: IsSingleTextLineNull tells whether a read will throw.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableGroup.SingleTextLineColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'SingleTextLine\' in table \'Group\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroup.SingleTextLineColumn] = value;
                }
            }
            
            /// <summary>
            /// Int column. Reading it while DBNull throws StrongTypingException, and IsOrderNull
            /// guards the read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tableGroup.OrderColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Order\' in table \'Group\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroup.OrderColumn] = value;
                }
            }
            
            /// <summary>
            /// Each Is...Null method here reports DBNull for one column, and the matching
            /// Set...Null method writes DBNull into it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefResourceNull() {
                return this.IsNull(this.tableGroup.RefResourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefResourceNull() {
                this[this.tableGroup.RefResourceColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for Name. SetNameNull is the only way shown to put DBNull back into that
            /// column.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableGroup.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableGroup.NameColumn] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableGroup.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableGroup.SingleTextLineColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard and reset pair for Order, following the same DBNull convention as the other
            /// nullable group columns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNull() {
                return this.IsNull(this.tableGroup.OrderColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNull() {
                this[this.tableGroup.OrderColumn] = System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Instance_of_InterruptRow : DataRow {
            
            /// <summary>
            /// Cached Isa5ResourceInterrupt wrapper for this instance row. GetWrapper creates it on
            /// first use, and ResetWrapper clears it.
            /// </summary>
            private Isa5ResourceInterrupt _wrapper;
            
            private Instance_of_InterruptDataTable tableInstance_of_Interrupt;

            #region Wrapper methods
            
            /// <summary>
            /// Builds the wrapper, binds it to this row through SetRow, and caches it before
            /// returning.
            /// </summary>
            private Isa5ResourceInterrupt InitializeWrapper()
            {
                _wrapper = new Isa5ResourceInterrupt();
                _wrapper.SetRow(this);
                return (_wrapper);
            }
            
            /// <summary>
            /// Forgets the wrapper, so the next GetWrapper call builds a new instance.
            /// </summary>
            internal void ResetWrapper()
            {
                _wrapper = null;
            }
            
            /// <summary>
            /// Returns the cached wrapper, or creates it on the first call.
            /// </summary>
            internal Isa5ResourceInterrupt GetWrapper()
            {
                return (_wrapper ?? InitializeWrapper());
            }
            #endregion
            
            /// <summary>
            /// The owner of an interrupt instance is its parent POUsRow, reached through the
            /// "FK_POUs_Instance of Interrupt" relation. This returns null when no POUs row
            /// matches.
            /// </summary>
            internal POUsRow GetOwner()
            {
                return this.POUsRow;
            }
            
            /// <summary>
            /// Typed table captured once. The cast fails if the row is placed in any other table
            /// type.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Instance_of_InterruptRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableInstance_of_Interrupt = ((Instance_of_InterruptDataTable)(this.Table));
            }
            
            /// <summary>
            /// RefProg is read without a DBNull guard. A DBNull value would surface as a plain
            /// InvalidCastException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefProg {
                get {
                    return ((int)(this[this.tableInstance_of_Interrupt.RefProgColumn]));
                }
                set {
                    this[this.tableInstance_of_Interrupt.RefProgColumn] = value;
                }
            }
            
            /// <summary>
            /// RefInterrupt can be DBNull. Reading it then throws StrongTypingException, so call
            /// IsRefInterruptNull first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefInterrupt {
                get {
                    try {
                        return ((int)(this[this.tableInstance_of_Interrupt.RefInterruptColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'RefInterrupt\' in table \'Instance of Interrupt\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_Interrupt.RefInterruptColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable string column. IsInitValueNull tells whether this read will throw.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string InitValue {
                get {
                    try {
                        return ((string)(this[this.tableInstance_of_Interrupt.InitValueColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'InitValue\' in table \'Instance of Interrupt\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_Interrupt.InitValueColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent InterruptRow through the "FK_Interrupt_Instance of Interrupt" relation. It
            /// returns null when no interrupt row matches this row's key.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InterruptRow InterruptRow {
                get {
                    // The relation name includes spaces and must match the registered relation
                    // exactly, because the lookup is by string.
                    return ((InterruptRow)(this.GetParentRow(this.Table.ParentRelations["FK_Interrupt_Instance of Interrupt"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_Interrupt_Instance of Interrupt"]);
                }
            }
            
            /// <summary>
            /// Parent POUsRow through "FK_POUs_Instance of Interrupt". GetOwner returns this same
            /// value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public POUsRow POUsRow {
                get {
                    return ((POUsRow)(this.GetParentRow(this.Table.ParentRelations["FK_POUs_Instance of Interrupt"])));
                }
                set {
                    // Assigning a POUs row copies its key into this row's child columns for that
                    // relation, which moves the instance to a different owner.
                    this.SetParentRow(value, this.Table.ParentRelations["FK_POUs_Instance of Interrupt"]);
                }
            }
            
            /// <summary>
            /// DBNull check for RefInterrupt, paired with SetRefInterruptNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefInterruptNull() {
                return this.IsNull(this.tableInstance_of_Interrupt.RefInterruptColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefInterruptNull() {
                this[this.tableInstance_of_Interrupt.RefInterruptColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// DBNull check for InitValue, paired with SetInitValueNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInitValueNull() {
                return this.IsNull(this.tableInstance_of_Interrupt.InitValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInitValueNull() {
                this[this.tableInstance_of_Interrupt.InitValueColumn] = System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Instance_of_user_defined_system_variablesRow : DataRow {
            
            /// <summary>
            /// Cached Isa5ResourceUserSystemVariable wrapper. It is built on demand by GetWrapper
            /// and cleared by ResetWrapper.
            /// </summary>
            private Isa5ResourceUserSystemVariable _wrapper;
            
            private Instance_of_user_defined_system_variablesDataTable tableInstance_of_user_defined_system_variables;

            #region Wrapper methods
            
            /// <summary>
            /// Creates the wrapper, hands it this row through SetRow, and caches it for later
            /// GetWrapper calls.
            /// </summary>
            private Isa5ResourceUserSystemVariable InitializeWrapper()
            {
                _wrapper = new Isa5ResourceUserSystemVariable();
                _wrapper.SetRow(this);
                return (_wrapper);
            }
            
            /// <summary>
            /// Clears the cache. The next GetWrapper creates a new wrapper.
            /// </summary>
            internal void ResetWrapper()
            {
                _wrapper = null;
            }
            
            /// <summary>
            /// Returns the cached wrapper, or builds it on first use.
            /// </summary>
            internal Isa5ResourceUserSystemVariable GetWrapper()
            {
                return (_wrapper ?? InitializeWrapper());
            }
            #endregion
            
            /// <summary>
            /// The cast ties this row type to Instance_of_user_defined_system_variablesDataTable.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Instance_of_user_defined_system_variablesRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableInstance_of_user_defined_system_variables = ((Instance_of_user_defined_system_variablesDataTable)(this.Table));
            }
            
            /// <summary>
            /// RefVariable is read with a bare cast. DBNull here gives InvalidCastException rather
            /// than StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefVariable {
                get {
                    return ((int)(this[this.tableInstance_of_user_defined_system_variables.RefVariableColumn]));
                }
                set {
                    this[this.tableInstance_of_user_defined_system_variables.RefVariableColumn] = value;
                }
            }
            
            /// <summary>
            /// RefResource uses the same bare cast as RefVariable, with no null helper in this
            /// class.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    return ((int)(this[this.tableInstance_of_user_defined_system_variables.RefResourceColumn]));
                }
                set {
                    this[this.tableInstance_of_user_defined_system_variables.RefResourceColumn] = value;
                }
            }
            
            /// <summary>
            /// InitValue is the nullable column of this row. Reading it while DBNull throws
            /// StrongTypingException, so check IsInitValueNull first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string InitValue {
                get {
                    try {
                        return ((string)(this[this.tableInstance_of_user_defined_system_variables.InitValueColumn]));
                    }
                    catch (InvalidCastException e) {
                        // The message is split across two literals only for line length. At
                        // compile time it joins into one string naming the table.
                        throw new StrongTypingException("The value for column \'InitValue\' in table \'Instance of user defined system variables\' i" +
                                "s DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_user_defined_system_variables.InitValueColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent User_defined_system_variablesRow, reached by relation name, or null when no
            /// parent matches.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public User_defined_system_variablesRow User_defined_system_variablesRow {
                get {
                    // The relation name is split across two literals. The joined string must equal
                    // the registered relation name for the lookup to find it.
                    return ((User_defined_system_variablesRow)(this.GetParentRow(this.Table.ParentRelations["FK_User defined system variables_Instance of user defined system variabl" +
                                "es"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_User defined system variables_Instance of user defined system variabl" +
                                "es"]);
                }
            }
            
            /// <summary>
            /// Parent ResourcesRow through "FK_Resources_Instance of user defined system
            /// variables".
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResourcesRow ResourcesRow {
                get {
                    return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["FK_Resources_Instance of user defined system variables"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_Resources_Instance of user defined system variables"]);
                }
            }
            
            /// <summary>
            /// DBNull check for InitValue, paired with SetInitValueNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInitValueNull() {
                return this.IsNull(this.tableInstance_of_user_defined_system_variables.InitValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInitValueNull() {
                this[this.tableInstance_of_user_defined_system_variables.InitValueColumn] = System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class InterruptRow : DataRow {
            
            /// <summary>
            /// Cached Isa5TargetInterrupt wrapper for this interrupt row.
            /// </summary>
            private Isa5TargetInterrupt _wrapper;
            
            private InterruptDataTable tableInterrupt;

            #region Wrapper methods
            
            /// <summary>
            /// Builds the wrapper, passes this row through SetRow, and caches it.
            /// </summary>
            private Isa5TargetInterrupt InitializeWrapper()
            {
                _wrapper = new Isa5TargetInterrupt();
                _wrapper.SetRow(this);
                return (_wrapper);
            }
            
            /// <summary>
            /// Resets the cache so the next GetWrapper call produces a new wrapper.
            /// </summary>
            internal void ResetWrapper()
            {
                _wrapper = null;
            }
            
            /// <summary>
            /// Returns the cached wrapper, or creates it on first use.
            /// </summary>
            internal Isa5TargetInterrupt GetWrapper()
            {
                return (_wrapper ?? InitializeWrapper());
            }
            #endregion
            
            /// <summary>
            /// Captures the typed InterruptDataTable once for all column accessors.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal InterruptRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableInterrupt = ((InterruptDataTable)(this.Table));
            }
            
            /// <summary>
            /// RefInterrupt is read with a bare cast, so DBNull surfaces as InvalidCastException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefInterrupt {
                get {
                    return ((int)(this[this.tableInterrupt.RefInterruptColumn]));
                }
                set {
                    this[this.tableInterrupt.RefInterruptColumn] = value;
                }
            }
            
            /// <summary>
            /// Name is wrapped like the other nullable columns: DBNull becomes
            /// StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableInterrupt.NameColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Name\' in table \'Interrupt\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterrupt.NameColumn] = value;
                }
            }
            
            /// <summary>
            /// Number uses the same wrapping: an int cast of DBNull is rethrown as
            /// StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Number {
                get {
                    try {
                        return ((int)(this[this.tableInterrupt.NumberColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Number\' in table \'Interrupt\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterrupt.NumberColumn] = value;
                }
            }
            
            /// <summary>
            /// RefDefType is read the same way. No DBNull guard method appears in this class, so
            /// callers must expect the exception.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDefType {
                get {
                    try {
                        return ((int)(this[this.tableInterrupt.RefDefTypeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'RefDefType\' in table \'Interrupt\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterrupt.RefDefTypeColumn] = value;
                }
            }
            
            /// <summary>
            /// RefTarget follows the same rule as RefDefType.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefTarget {
                get {
                    try {
                        return ((int)(this[this.tableInterrupt.RefTargetColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'RefTarget\' in table \'Interrupt\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterrupt.RefTargetColumn] = value;
                }
            }
            
            /// <summary>
            /// SingleTextLine is a string column with the StrongTypingException wrapping on DBNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableInterrupt.SingleTextLineColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'SingleTextLine\' in table \'Interrupt\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterrupt.SingleTextLineColumn] = value;
                }
            }
            
            /// <summary>
            /// StringSize is an int column. Reading it when empty throws StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int StringSize {
                get {
                    try {
                        return ((int)(this[this.tableInterrupt.StringSizeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'StringSize\' in table \'Interrupt\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterrupt.StringSizeColumn] = value;
                }
            }
        }
        /// <summary>
        /// By the ShouldSerialize&lt;Property&gt; convention, designer and TypeDescriptor
        /// serialization call methods like this one to decide whether to persist a property.
        /// Returning false keeps the Defines table property out of that output.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeDefines() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeHistory() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeReserved_words() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeLibraries() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeTarget() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeDefinition_type() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeFields() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeNetwork() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeNetworkList() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeNet_Parameters() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeResNetPara() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeVarNetPara() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerialize_I_O_device() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeOEM_parameter() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeArray_type_dimension() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeComplexInstanceList() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeBoardList() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeResPara() {
            return false;
        }
        
        /// <summary>
        /// Same rule for Project. Every ShouldSerialize method in this list returns false
        /// unconditionally, one per table property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeProject() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeConfigurations() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeResources() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeResource_properties() {
            return false;
        }
        
        /// <summary>
        /// The POUs table property is likewise never persisted as a property value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializePOUs() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeTargetPOUList() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializePrograms() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeFunctions() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeFunction_blocks() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeFunctions_and_FB_Parameters() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeFFB_parameters_dimension() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeSymbols() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerialize_I_O_Symbols() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeBinding_error_symbols() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeDimension() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeResource_links() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeResIXDNet() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeDPM_Network() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInstance_of_Net_parameters() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInstance_of_ResPara() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInstance_of_ResNetPara() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInstance_of_VarNetPara() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeConnectPara() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeConnections() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInstance_of_ConnectPara() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInstance_of_ConnectPara_for_a_resource() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInstance_of_device() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInstance_of_Oem_parameters() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeExchange_data() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeExportedBindingGroups() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeExportedBindingVars() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInstance_of_Exported_VarNetPara() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeImportedBindingGroups() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeImportedBindingVars() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeCode_for_resource() {
            return false;
        }
        
        /// <summary>
        /// Covers the Code_for_target table whose rows are defined above. Like the rest, it returns
        /// false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeCode_for_target() {
            return false;
        }
        
        /// <summary>
        /// Covers the Group table, whose rows are GroupRow above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeGroup() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUser_defined_system_variables() {
            return false;
        }
        
        /// <summary>
        /// Covers the Interrupt table, whose rows are InterruptRow above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInterrupt() {
            return false;
        }
        
        /// <summary>
        /// Covers the Instance_of_Interrupt table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInstance_of_Interrupt() {
            return false;
        }
        
        /// <summary>
        /// Covers the Instance_of_user_defined_system_variables table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInstance_of_user_defined_system_variables() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeTargetFeatureDefinition() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeTargetCustomFields() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeTargetLanguageDefinition() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeTargetStdPOUs() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeTargetFeatureSupport() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeTargetLanguageSupport() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeTargetStdPOUSupport() {
            return false;
        }
        
        /// <summary>
        /// Last of the ShouldSerialize methods. All of them return false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeTargetDataTypeSupport() {
            return false;
        }
        
        /// <summary>
        /// Handler for changes to the dataset's table collection. Only removals are acted on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            // Add and Refresh actions fall through untouched. Only CollectionChangeAction.Remove
            // leads to the InitVars call.
            if ((e.Action == System.ComponentModel.CollectionChangeAction.Remove)) {
                // Rerunning InitVars after a removal lets the dataset re-read its table state, so
                // it does not keep pointing at a table that is gone.
                this.InitVars();
            }
        }
        
        /// <summary>
        /// Produces the schema type for this typed dataset and makes sure its schema is registered
        /// in xs. It returns a complex type whose content is a single xs:any wildcard for the
        /// dataset's namespace.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs) {
            // Each call constructs a full ProjectStructure only to read its Namespace and
            // serializable schema.
            ProjectStructure ds = new ProjectStructure();
            XmlSchemaComplexType type = new XmlSchemaComplexType();
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            // The wildcard element lets any content from the dataset's namespace appear inside the
            // returned complex type.
            XmlSchemaAny any = new XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            // This schema is the candidate to add to xs. The code below avoids adding it when a
            // matching schema is already present.
            XmlSchema dsSchema = ds.GetSchemaSerializable();
            // When no schema with this target namespace exists in the set, the comparison is
            // skipped and the schema is added directly.
            if (xs.Contains(dsSchema.TargetNamespace)) {
                // s1 holds this dataset's serialized schema, and s2 is reused for each existing
                // candidate in turn.
                MemoryStream s1 = new MemoryStream();
                MemoryStream s2 = new MemoryStream();
                // The finally block closes both streams even when the loop returns early.
                try {
                    XmlSchema schema = null;
                    dsSchema.Write(s1);
                    // Walks only the schemas in xs whose target namespace equals the dataset's.
                    for (System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                        schema = ((XmlSchema)(schemas.Current));
                        // Truncates s2 before each write, so leftover bytes from a longer earlier
                        // candidate cannot affect the comparison.
                        s2.SetLength(0);
                        schema.Write(s2);
                        // Streams of unequal length are skipped without reading. Example: 5000
                        // bytes against 4998 goes straight to the next candidate.
                        if ((s1.Length == s2.Length)) {
                            // Both streams are rewound because writing left their positions at the
                            // end.
                            s1.Position = 0;
                            s2.Position = 0;
                            // Advances both streams together and stops at the first pair of
                            // differing bytes or when s1 runs out. The empty body is intended,
                            // because the condition does the work.
                            for (; ((s1.Position != s1.Length) 
                                        && (s1.ReadByte() == s2.ReadByte())); ) {
                                ;
                            }
                            // If s1 was consumed to its end, the schema is treated as already
                            // present. The function returns without adding a duplicate.
                            if ((s1.Position == s1.Length)) {
                                return type;
                            }
                        }
                    }
                }
                finally {
                    // Both streams are created before the try, so these null checks always pass.
                    // The streams are closed on every exit path.
                    if ((s1 != null)) {
                        s1.Close();
                    }
                    if ((s2 != null)) {
                        s2.Close();
                    }
                }
            }
            // Reached when no candidate matched. The dataset's schema is added to the caller's
            // set.
            xs.Add(dsSchema);
            return type;
        }
        
        /// <summary>
        /// A fixed Guid held in a public static field. It is not readonly, so any code can reassign
        /// it.
        /// </summary>
        public static Guid Schema = new Guid("{DB88D5BD-EE4C-446b-8765-DA2CB3F17B8B}");

        /// <summary>
        /// A shared zero-length array. Code can pass it where an empty set of foreign-key
        /// constraints is expected instead of allocating a new one each time.
        /// </summary>
        internal static readonly AcfDataForeignKeyConstraint[] NoForeignKeyConstraint = new AcfDataForeignKeyConstraint[0];

        /// <summary>
        /// A null sentinel meaning "no relevant key constraint". Code receiving this value must
        /// handle null.
        /// </summary>
        internal static readonly AcfDataRelevantKeyConstraint NoRelevantKeyConstraint = null;
    }
}
