#pragma warning disable 1591

using System;
using System.Data;
using System.Linq;

namespace ZalveLia.ObviFen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ResourcesRow : System.Data.DataRow, IIsa5PersistIdProvider, global::System.IDisposable {
            ZalveLia.ObviFen.ProjectStructure.ResourcesDataTable tableResources;
            ZalveLia.ObviFen.Control.Iec61131.Isa5Resource _wrapper;
            Isa5RowPersistId _persistId;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ResourcesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableResources = ((ZalveLia.ObviFen.ProjectStructure.ResourcesDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    return ((int)(this[this.tableResources.RefResourceColumn]));
                }
                set {
                    this[this.tableResources.RefResourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefConfiguration {
                get {
                    try {
                        return ((int)(this[this.tableResources.RefConfigurationColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefConfiguration\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.RefConfigurationColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableResources.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Address {
                get {
                    try {
                        return ((string)(this[this.tableResources.AddressColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Address\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.AddressColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ResourceNb {
                get {
                    try {
                        return ((int)(this[this.tableResources.ResourceNbColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ResourceNb\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.ResourceNbColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableResources.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.SingleTextLineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comment {
                get {
                    try {
                        return ((string)(this[this.tableResources.CommentColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Comment\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.CommentColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int LastModifDate {
                get {
                    try {
                        return ((int)(this[this.tableResources.LastModifDateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LastModifDate\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.LastModifDateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool GenerateDebugInfo {
                get {
                    try {
                        return ((bool)(this[this.tableResources.GenerateDebugInfoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GenerateDebugInfo\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.GenerateDebugInfoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int NumVersionCompil {
                get {
                    try {
                        return ((int)(this[this.tableResources.NumVersionCompilColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'NumVersionCompil\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.NumVersionCompilColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Password {
                get {
                    try {
                        return ((string)(this[this.tableResources.PasswordColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Password\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.PasswordColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool ReadOnly {
                get {
                    try {
                        return ((bool)(this[this.tableResources.ReadOnlyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ReadOnly\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.ReadOnlyColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool UseProjectPassword {
                get {
                    try {
                        return ((bool)(this[this.tableResources.UseProjectPasswordColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UseProjectPassword\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.UseProjectPasswordColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserName {
                get {
                    try {
                        return ((string)(this[this.tableResources.UserNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UserName\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.UserNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string VSCStatus {
                get {
                    try {
                        return ((string)(this[this.tableResources.VSCStatusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'VSCStatus\' in table \'Resources\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResources.VSCStatusColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ZalveLia.ObviFen.ProjectStructure.ConfigurationsRow ConfigurationsRow {
                get {
                    return ((ZalveLia.ObviFen.ProjectStructure.ConfigurationsRow)(this.GetParentRow(this.Table.ParentRelations["Configurations_Resources_RefConfiguration"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Configurations_Resources_RefConfiguration"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefConfigurationNull() {
                return this.IsNull(this.tableResources.RefConfigurationColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefConfigurationNull() {
                this[this.tableResources.RefConfigurationColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableResources.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableResources.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAddressNull() {
                return this.IsNull(this.tableResources.AddressColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAddressNull() {
                this[this.tableResources.AddressColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsResourceNbNull() {
                return this.IsNull(this.tableResources.ResourceNbColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetResourceNbNull() {
                this[this.tableResources.ResourceNbColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableResources.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableResources.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCommentNull() {
                return this.IsNull(this.tableResources.CommentColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCommentNull() {
                this[this.tableResources.CommentColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLastModifDateNull() {
                return this.IsNull(this.tableResources.LastModifDateColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLastModifDateNull() {
                this[this.tableResources.LastModifDateColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGenerateDebugInfoNull() {
                return this.IsNull(this.tableResources.GenerateDebugInfoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGenerateDebugInfoNull() {
                this[this.tableResources.GenerateDebugInfoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumVersionCompilNull() {
                return this.IsNull(this.tableResources.NumVersionCompilColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumVersionCompilNull() {
                this[this.tableResources.NumVersionCompilColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPasswordNull() {
                return this.IsNull(this.tableResources.PasswordColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPasswordNull() {
                this[this.tableResources.PasswordColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsReadOnlyNull() {
                return this.IsNull(this.tableResources.ReadOnlyColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetReadOnlyNull() {
                this[this.tableResources.ReadOnlyColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUseProjectPasswordNull() {
                return this.IsNull(this.tableResources.UseProjectPasswordColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUseProjectPasswordNull() {
                this[this.tableResources.UseProjectPasswordColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserNameNull() {
                return this.IsNull(this.tableResources.UserNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserNameNull() {
                this[this.tableResources.UserNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVSCStatusNull() {
                return this.IsNull(this.tableResources.VSCStatusColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVSCStatusNull() {
                this[this.tableResources.VSCStatusColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ZalveLia.ObviFen.ProjectStructure.Instance_of_user_defined_system_variablesRow[] GetInstance_of_user_defined_system_variablesRows() {
                if ((this.Table.ChildRelations["FK_Resources_Instance of user defined system variables"] == null)) {
                    return new Instance_of_user_defined_system_variablesRow[0];
                }
                else {
                    return ((ZalveLia.ObviFen.ProjectStructure.Instance_of_user_defined_system_variablesRow[])(this.GetChildRows(this.Table.ChildRelations["FK_Resources_Instance of user defined system variables"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ZalveLia.ObviFen.ProjectStructure.ImportedBindingGroupsRow[] GetImportedBindingGroupsRows() {
                if ((this.Table.ChildRelations["Resources_ImportedBindingGroups_RefResource"] == null)) {
                    return new ImportedBindingGroupsRow[0];
                }
                else {
                    return ((ZalveLia.ObviFen.ProjectStructure.ImportedBindingGroupsRow[])(this.GetChildRows(this.Table.ChildRelations["Resources_ImportedBindingGroups_RefResource"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ZalveLia.ObviFen.ProjectStructure.ExportedBindingGroupsRow[] GetExportedBindingGroupsRows() {
                if ((this.Table.ChildRelations["Resources_ExportedBindingGroups_RefResource"] == null)) {
                    return new ExportedBindingGroupsRow[0];
                }
                else {
                    return ((ZalveLia.ObviFen.ProjectStructure.ExportedBindingGroupsRow[])(this.GetChildRows(this.Table.ChildRelations["Resources_ExportedBindingGroups_RefResource"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ZalveLia.ObviFen.ProjectStructure.Instance_of_deviceRow[] GetInstance_of_deviceRows() {
                if ((this.Table.ChildRelations["Resources_InstanceOfDevice_RefResource"] == null)) {
                    return new Instance_of_deviceRow[0];
                }
                else {
                    return ((ZalveLia.ObviFen.ProjectStructure.Instance_of_deviceRow[])(this.GetChildRows(this.Table.ChildRelations["Resources_InstanceOfDevice_RefResource"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ZalveLia.ObviFen.ProjectStructure.Instance_of_ConnectPara_for_a_resourceRow[] GetInstance_of_ConnectPara_for_a_resourceRows() {
                if ((this.Table.ChildRelations["Resources_InstanceOfConnectParaForAResource_RefResource"] == null)) {
                    return new Instance_of_ConnectPara_for_a_resourceRow[0];
                }
                else {
                    return ((ZalveLia.ObviFen.ProjectStructure.Instance_of_ConnectPara_for_a_resourceRow[])(this.GetChildRows(this.Table.ChildRelations["Resources_InstanceOfConnectParaForAResource_RefResource"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ZalveLia.ObviFen.ProjectStructure.ResIXDNetRow[] GetResIXDNetRows() {
                if ((this.Table.ChildRelations["Resources_ResIXDNet_RefResource"] == null)) {
                    return new ResIXDNetRow[0];
                }
                else {
                    return ((ZalveLia.ObviFen.ProjectStructure.ResIXDNetRow[])(this.GetChildRows(this.Table.ChildRelations["Resources_ResIXDNet_RefResource"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ZalveLia.ObviFen.ProjectStructure.Binding_error_symbolsRow[] GetBinding_error_symbolsRows() {
                if ((this.Table.ChildRelations["Resources_BindingErrorSymbols_RefResource"] == null)) {
                    return new Binding_error_symbolsRow[0];
                }
                else {
                    return ((ZalveLia.ObviFen.ProjectStructure.Binding_error_symbolsRow[])(this.GetChildRows(this.Table.ChildRelations["Resources_BindingErrorSymbols_RefResource"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ZalveLia.ObviFen.ProjectStructure.Resource_propertiesRow[] GetResource_propertiesRows() {
                if ((this.Table.ChildRelations["Resources_ResourceProperties_RefResource"] == null)) {
                    return new Resource_propertiesRow[0];
                }
                else {
                    return ((ZalveLia.ObviFen.ProjectStructure.Resource_propertiesRow[])(this.GetChildRows(this.Table.ChildRelations["Resources_ResourceProperties_RefResource"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ZalveLia.ObviFen.ProjectStructure.POUsRow[] GetPOUsRows() {
                if ((this.Table.ChildRelations["Resources_POUs_RefResource"] == null)) {
                    return new POUsRow[0];
                }
                else {
                    return ((ZalveLia.ObviFen.ProjectStructure.POUsRow[])(this.GetChildRows(this.Table.ChildRelations["Resources_POUs_RefResource"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ZalveLia.ObviFen.ProjectStructure.Code_for_resourceRow[] GetCode_for_resourceRows() {
                if ((this.Table.ChildRelations["Resources_CodeForResource_RefResource"] == null)) {
                    return new Code_for_resourceRow[0];
                }
                else {
                    return ((ZalveLia.ObviFen.ProjectStructure.Code_for_resourceRow[])(this.GetChildRows(this.Table.ChildRelations["Resources_CodeForResource_RefResource"])));
                }
            }
            
            public ZalveLia.Acf.AcfPersistId PersistId {
                get {
                    return _persistId ?? InitializePersistdId();
                }
            }
            
            public void UpdatePersistId()
            {
                if (_persistId == null)
                    return;

                _persistId.RefId = this.RefResource;
            }

            private Isa5RowPersistId InitializePersistdId()
            {
                return _persistId = new Control.Iec61131.Isa5ResourcePersistId(this.RefResource);
            }

            public global::System.Guid GUID {
                get {
                    try {
                        return ((global::System.Guid)(this[this.GUIDColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GUID\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.GUIDColumnName] = value;
                }
            }
            
            public bool IsGUIDNull() {
                return this.IsNull(this.GUIDColumnName);
            }

            /// <summary>
            /// Convert the given date time to an int value from a specific 'reference date'.
            /// A reference date is a date in 1970.
            /// </summary>
            /// <param name="dateTime">The date time.</param>
            /// <returns>The number of seconds from reference date.</returns>
            public static int ToLastModifDate(DateTime dateTime)
            {
                DateTime referenceTime = new DateTime(1970, 1, 1);

                DateTime utcDateTime = dateTime.ToUniversalTime();
                Int64 ticksLastModifDate = Math.Max(0, utcDateTime.Ticks - referenceTime.Ticks);
                TimeSpan timeSpan = new TimeSpan(ticksLastModifDate);

                int seconds = Convert.ToInt32(timeSpan.TotalSeconds);

                return seconds;
            }

            /// <summary>
            /// Convert an int value to a typed Date Time value.
            /// The int value is assume to be the number of seconds since a specific 'reference date'.
            /// A reference date is a date in 1970.
            /// </summary>
            /// <param name="seconds">The number of seconds.</param>
            /// <returns>The date time corresponding to the 'reference date' + number of seconds.</returns>
            public static DateTime FromLastModifDate(int seconds)
            {
                DateTime referenceTime = new DateTime(1970, 1, 1);
                DateTime dateTime = referenceTime.AddSeconds(seconds);
                return dateTime;
            }

            /// <summary>
            /// Sets the initial values define by ZalveLia rules.
            /// </summary>
            internal void SetInitialValues()
            {
                this.GenerateDebugInfo = false;
                this.NumVersionCompil = 1;
                this.ReadOnly = false;
                this.UseProjectPassword = false;
                this.VSCStatus = "N"; // Default = NEUTRAL revision
            }

            /// <summary>
            /// Determines whether the the wrapper has been initialized.
            /// </summary>
            internal bool IsWrapperInitialized()
            {
                return _wrapper != null;
            }

            /// <summary>
            /// Initialize the local wrapper for a Resource project element found in the datase datarow base. 
            /// </summary>
            private ZalveLia.ObviFen.Control.Iec61131.Isa5Resource InitializeWrapper()
            {
                ProjectStructure.Resource_propertiesRow[] propertiesRows = this.GetResource_propertiesRows();
                if ((propertiesRows == null) || (propertiesRows.Length != 1))
                    throw new InvalidOperationException("Creating resource properties: " + this.Name);

                ProjectStructure.ResIXDNetRow[] resourceIDXNetwork = this.GetResIXDNetRows();
                if ((resourceIDXNetwork == null) || (resourceIDXNetwork.Length != 1))
                    throw new InvalidOperationException("Creating resource properties: " + this.Name);

                if (!this.Table.Columns.Contains(this.GUIDColumnName))
                {
                    DataColumn guidColumn = new DataColumn(this.GUIDColumnName, typeof(System.Guid));
                    guidColumn.AllowDBNull = true;
                    guidColumn.DefaultValue = System.DBNull.Value;
                    this.Table.Columns.Add(guidColumn);                
                }

                _wrapper = new Control.Iec61131.Isa5Resource();
                this.UpdateTableCompanions(propertiesRows[0].Table);
                _wrapper.SetRow(this, propertiesRows[0], resourceIDXNetwork[0]);
                return _wrapper;
            }

            /// <summary>
            /// Resets the resource wrapper.
            /// Will be initialized the next time we call the GetWrapper function.
            /// </summary>
            internal void ResetWrapper()
            {
                _wrapper = null;
            }

            /// <summary>
            /// Get or Initialize the resource wrapper.
            /// </summary>
            internal ZalveLia.ObviFen.Control.Iec61131.Isa5Resource GetWrapper()
            {
                return _wrapper ?? InitializeWrapper();
            }

            internal ZalveLia.ObviFen.Control.Iec61131.Isa5Resource InitializeWrapperWithCompanions(ProjectStructure.Resource_propertiesRow propertiesRow, ProjectStructure.ResIXDNetRow resourceIDXNetwork)
            {
                _wrapper = new Control.Iec61131.Isa5Resource();
                _wrapper.SetRow(this, propertiesRow, resourceIDXNetwork);
                return _wrapper;
            }

            internal ProjectStructure.ConfigurationsRow GetOwner()
            {
                return this.ConfigurationsRow;
            }

            /// <summary>
            /// Sets a new resource number.
            /// </summary>
            internal void SetResourceNumber()
            {
                ProjectStructure.ResourcesDataTable resources = (ProjectStructure.ResourcesDataTable)this.Table;

                int resourceNb;
                if (resources.Rows.Count == 0)
                    resourceNb = 1;
                else
                    resourceNb = resources.Max(row => ((row.RowState == DataRowState.Deleted) || row.IsResourceNbNull())
                                                      ? 1
                                                      : row.ResourceNb) + 1;

                this.ResourceNb = resourceNb;
            }

            /// <summary>
            /// Determines whether there is any resource with a duplicate resource nb within the project.
            /// </summary>
            internal bool AnyDuplicateResourceNumber()
            {
                ProjectStructure.ResourcesDataTable resources = (ProjectStructure.ResourcesDataTable)this.Table;
                return resources
                    .Where(row => row.RowState != DataRowState.Deleted
                                  && (row != this)
                                  && ((!row.IsResourceNbNull() && row.ResourceNb == this.ResourceNb)))
                    .Any();
            }

            private void UpdateTableCompanions(System.Data.DataTable tableCompanion)
            {
                // columns attachment an online resource.
                System.Int32 defaultValueOnlineMaxExtraPous = 20;
                if (!tableCompanion.Columns.Contains(OnlineMaxExtraPousColumnName))
                {
                    DataColumn onlineMaxExtraPousColumn = new DataColumn(OnlineMaxExtraPousColumnName, typeof(System.Int32));
                    onlineMaxExtraPousColumn.AllowDBNull = true;
                    onlineMaxExtraPousColumn.DefaultValue = defaultValueOnlineMaxExtraPous;
                    tableCompanion.Columns.Add(onlineMaxExtraPousColumn);
                }

                if (!tableCompanion.Columns.Contains(OnlineMemorySfcColumnName))
                {
                    Int32 defaultOnlineMemorySfcColumnNameValue = 4096;
                    DataColumn onlineMemoryRuleColumn = new DataColumn(OnlineMemorySfcColumnName, typeof(System.Int32));
                    onlineMemoryRuleColumn.AllowDBNull = true;
                    onlineMemoryRuleColumn.DefaultValue = defaultOnlineMemorySfcColumnNameValue;
                    tableCompanion.Columns.Add(onlineMemoryRuleColumn);
                }

                if (!tableCompanion.Columns.Contains(EnableCVTColumnName))
                {
                    Boolean defaultIEnableCVTColumnNameValue = true;
                    DataColumn enableCVTColumn = new DataColumn(EnableCVTColumnName, typeof(System.Boolean));
                    enableCVTColumn.AllowDBNull = true;
                    enableCVTColumn.DefaultValue = defaultIEnableCVTColumnNameValue;
                    tableCompanion.Columns.Add(enableCVTColumn);
                }
                    
            }

            public void Dispose()
            {
                if (_persistId != null)
                    _persistId.Dispose();

                Isa5Element.DisposePart(_wrapper);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{Name}")]
        public partial class POUsRow : System.Data.DataRow, IIsa5PersistIdProvider, global::System.IDisposable {
            ZalveLia.ObviFen.ProjectStructure.POUsDataTable tablePOUs;
            ZalveLia.ObviFen.Control.Isa5Pou _wrapper;
            Isa5RowPersistId _persistId;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal POUsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablePOUs = ((ZalveLia.ObviFen.ProjectStructure.POUsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefPOUs {
                get {
                    return ((int)(this[this.tablePOUs.RefPOUsColumn]));
                }
                set {
                    this[this.tablePOUs.RefPOUsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tablePOUs.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    try {
                        return ((int)(this[this.tablePOUs.RefResourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.RefResourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefPOUtype {
                get {
                    try {
                        return ((int)(this[this.tablePOUs.RefPOUtypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefPOUtype\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.RefPOUtypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tablePOUs.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.SingleTextLineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comment {
                get {
                    try {
                        return ((string)(this[this.tablePOUs.CommentColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Comment\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.CommentColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefLanguage {
                get {
                    try {
                        return ((int)(this[this.tablePOUs.RefLanguageColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefLanguage\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.RefLanguageColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefLocalization {
                get {
                    try {
                        return ((int)(this[this.tablePOUs.RefLocalizationColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefLocalization\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.RefLocalizationColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tablePOUs.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.OrderColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Encrypted {
                get {
                    try {
                        return ((bool)(this[this.tablePOUs.EncryptedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Encrypted\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.EncryptedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool GenerateDebugInfo {
                get {
                    try {
                        return ((bool)(this[this.tablePOUs.GenerateDebugInfoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GenerateDebugInfo\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.GenerateDebugInfoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Password {
                get {
                    try {
                        return ((string)(this[this.tablePOUs.PasswordColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Password\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.PasswordColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool UseResPassword {
                get {
                    try {
                        return ((bool)(this[this.tablePOUs.UseResPasswordColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UseResPassword\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.UseResPasswordColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool GenerateSymbMon {
                get {
                    try {
                        return ((bool)(this[this.tablePOUs.GenerateSymbMonColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GenerateSymbMon\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.GenerateSymbMonColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CustomFBD {
                get {
                    try {
                        return ((int)(this[this.tablePOUs.CustomFBDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CustomFBD\' in table \'POUs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePOUs.CustomFBDColumn] = value;
                }
            }
        }        
    }
}

#pragma warning restore 1591
