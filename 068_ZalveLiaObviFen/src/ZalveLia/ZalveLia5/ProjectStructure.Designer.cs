#pragma warning disable 1591

using System;
using System.Data;
using System.Linq;

namespace ZalveLia.ObviFen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet
    {
        public partial class ConnectParaRow : global::System.Data.DataRow
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefFormat {
                get {
                    try {
                        return ((int)(this[this.tableConnectPara.RefFormatColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'ConnectPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConnectPara.RefFormatColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Default {
                get {
                    try {
                        return ((string)(this[this.tableConnectPara.DefaultColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'ConnectPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConnectPara.DefaultColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefAccess {
                get {
                    try {
                        return ((int)(this[this.tableConnectPara.RefAccessColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'ConnectPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConnectPara.RefAccessColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableConnectPara.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'ConnectPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConnectPara.SingleTextLineColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool LocalNet {
                get {
                    try {
                        return ((bool)(this[this.tableConnectPara.LocalNetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LocalNet\' in table \'ConnectPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConnectPara.LocalNetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool DistributedNet {
                get {
                    try {
                        return ((bool)(this[this.tableConnectPara.DistributedNetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DistributedNet\' in table \'ConnectPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConnectPara.DistributedNetColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NetworkRow NetworkRow {
                get {
                    return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_ConnectPara_RefNet"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Network_ConnectPara_RefNet"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableConnectPara.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableConnectPara.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefNetNull() {
                return this.IsNull(this.tableConnectPara.RefNetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefNetNull() {
                this[this.tableConnectPara.RefNetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() {
                return this.IsNull(this.tableConnectPara.NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() {
                this[this.tableConnectPara.NumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefFormatNull() {
                return this.IsNull(this.tableConnectPara.RefFormatColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefFormatNull() {
                this[this.tableConnectPara.RefFormatColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultNull() {
                return this.IsNull(this.tableConnectPara.DefaultColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultNull() {
                this[this.tableConnectPara.DefaultColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefAccessNull() {
                return this.IsNull(this.tableConnectPara.RefAccessColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefAccessNull() {
                this[this.tableConnectPara.RefAccessColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableConnectPara.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableConnectPara.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLocalNetNull() {
                return this.IsNull(this.tableConnectPara.LocalNetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLocalNetNull() {
                this[this.tableConnectPara.LocalNetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDistributedNetNull() {
                return this.IsNull(this.tableConnectPara.DistributedNetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDistributedNetNull() {
                this[this.tableConnectPara.DistributedNetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Instance_of_ConnectPara_for_a_resourceRow[] GetInstance_of_ConnectPara_for_a_resourceRows() {
                if ((this.Table.ChildRelations["ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara"] == null)) {
                    return new Instance_of_ConnectPara_for_a_resourceRow[0];
                }
                else {
                    return ((Instance_of_ConnectPara_for_a_resourceRow[])(this.GetChildRows(this.Table.ChildRelations["ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara"])));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Instance_of_ConnectParaRow[] GetInstance_of_ConnectParaRows() {
                if ((this.Table.ChildRelations["ConnectPara_InstanceOfConnectPara_RefConnectPara"] == null)) {
                    return new Instance_of_ConnectParaRow[0];
                }
                else {
                    return ((Instance_of_ConnectParaRow[])(this.GetChildRows(this.Table.ChildRelations["ConnectPara_InstanceOfConnectPara_RefConnectPara"])));
                }
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class DefinesRow : global::System.Data.DataRow
        {
            private global::ZalveLia.ObviFen.Control.Isa5DefinedWord _wrapper;
            
            private DefinesDataTable tableDefines;
            
            internal void SetInitialValues()
            {
                this.Order = 0;
                this.Name = System.String.Empty;
                this.RefTypeAccess = 1;
            }

            private global::ZalveLia.ObviFen.Control.Isa5DefinedWord InitializeWrapper()
            {
                this._wrapper = new global::ZalveLia.ObviFen.Control.Isa5DefinedWord();
                this._wrapper.SetRow(this);
                return this._wrapper;
            }

            internal void ResetWrapper()
            {
                this._wrapper = null;
            }

            internal global::ZalveLia.ObviFen.Control.Isa5DefinedWord GetWrapper()
            {
                return this._wrapper ?? this.InitializeWrapper();
            }

            internal bool IsWrapperInitialized()
            {
                return this._wrapper != null;
            }

            internal ProjectStructure GetOwner()
            {
                return (ProjectStructure)this.Table.DataSet;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal DefinesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableDefines = ((DefinesDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDefine {
                get {
                    return ((int)(this[this.tableDefines.RefDefineColumn]));
                }
                set {
                    this[this.tableDefines.RefDefineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableDefines.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Defines\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefines.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Define {
                get {
                    try {
                        return ((string)(this[this.tableDefines.DefineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Define\' in table \'Defines\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefines.DefineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableDefines.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Defines\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefines.SingleTextLineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tableDefines.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Defines\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefines.OrderColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefTypeAccess {
                get {
                    try {
                        return ((int)(this[this.tableDefines.RefTypeAccessColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefTypeAccess\' in table \'Defines\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefines.RefTypeAccessColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableDefines.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableDefines.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefineNull() {
                return this.IsNull(this.tableDefines.DefineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefineNull() {
                this[this.tableDefines.DefineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableDefines.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableDefines.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNull() {
                return this.IsNull(this.tableDefines.OrderColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNull() {
                this[this.tableDefines.OrderColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefTypeAccessNull() {
                return this.IsNull(this.tableDefines.RefTypeAccessColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefTypeAccessNull() {
                this[this.tableDefines.RefTypeAccessColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class DPM_NetworkRow : global::System.Data.DataRow
        {
            private global::ZalveLia.ObviFen.DeviceManagement.Isa5DPMNetwork _wrapper;
            
            private DPM_NetworkDataTable tableDPM_Network;

            private global::ZalveLia.ObviFen.DeviceManagement.Isa5DPMNetwork InitializeWrapper()
            {
                if (!Table.Columns.Contains(IsWorkbenchNetworkColumnName))
                {
                    global::System.Data.DataColumn col = new global::System.Data.DataColumn(
                        IsWorkbenchNetworkColumnName,
                        typeof(System.Boolean));
                    col.AllowDBNull = true;
                    col.DefaultValue = false;
                    Table.Columns.Add(col);
                }
                
                this._wrapper = new global::ZalveLia.ObviFen.DeviceManagement.Isa5DPMNetwork();
                this._wrapper.SetRow(this);
                return this._wrapper;
            }

            internal void ResetWrapper()
            {
                this._wrapper = null;
            }

            internal global::ZalveLia.ObviFen.DeviceManagement.Isa5DPMNetwork GetWrapper()
            {
                return this._wrapper ?? this.InitializeWrapper();
            }

            public bool IsWorkbenchNetwork
            {
                get
                {
                    try
                    {
                        return ((bool)(this[IsWorkbenchNetworkColumnName]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'IsWorkbenchNetwork\' in table \'DPM Network\' is DBNull.", e);
                    }
                }
                set
                {
                    this[IsWorkbenchNetworkColumnName] = value;
                }
            }

            public bool IsIsWorkbenchNetworkNull()
            {
                return this.IsNull(IsWorkbenchNetworkColumnName);
            }

            internal ProjectStructure.ProjectRow GetOwner()
            {
                ProjectStructure ps = (ProjectStructure)Table.DataSet;

                ProjectStructure.ProjectRow row = ps.Project.First(projectRow=>projectRow.RowState != System.Data.DataRowState.Deleted);
                
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal DPM_NetworkRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableDPM_Network = ((DPM_NetworkDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDPMNetwork {
                get {
                    return ((int)(this[this.tableDPM_Network.RefDPMNetworkColumn]));
                }
                set {
                    this[this.tableDPM_Network.RefDPMNetworkColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefNet {
                get {
                    try {
                        return ((int)(this[this.tableDPM_Network.RefNetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'DPM Network\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDPM_Network.RefNetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableDPM_Network.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'DPM Network\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDPM_Network.NameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NetworkRow NetworkRow {
                get {
                    return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_DPMNetwork_RefNet"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Network_DPMNetwork_RefNet"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefNetNull() {
                return this.IsNull(this.tableDPM_Network.RefNetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefNetNull() {
                this[this.tableDPM_Network.RefNetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableDPM_Network.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableDPM_Network.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ConnectionsRow[] GetConnectionsRows() {
                if ((this.Table.ChildRelations["DPMNetwork_Connections_RefDPMNetwork"] == null)) {
                    return new ConnectionsRow[0];
                }
                else {
                    return ((ConnectionsRow[])(this.GetChildRows(this.Table.ChildRelations["DPMNetwork_Connections_RefDPMNetwork"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Instance_of_Net_parametersRow[] GetInstance_of_Net_parametersRows() {
                if ((this.Table.ChildRelations["DPMNetwork_InstanceOfNetParameters_RefDPMNetwork"] == null)) {
                    return new Instance_of_Net_parametersRow[0];
                }
                else {
                    return ((Instance_of_Net_parametersRow[])(this.GetChildRows(this.Table.ChildRelations["DPMNetwork_InstanceOfNetParameters_RefDPMNetwork"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ExportedBindingGroupsRow : global::System.Data.DataRow
        {
            private global::ZalveLia.ObviFen.Control.Isa5ExportedBindingGroup _wrapper;
            
            private ExportedBindingGroupsDataTable tableExportedBindingGroups;

            internal global::ZalveLia.ObviFen.Control.Isa5ExportedBindingGroup GetWrapper()
            {
                return this._wrapper ?? this.InitializeWrapper();
            }

            private global::ZalveLia.ObviFen.Control.Isa5ExportedBindingGroup InitializeWrapper()
            {
                if (!Table.Columns.Contains(RefsDPMNetworkColumnName))
                {
                    global::System.Data.DataColumn col = new global::System.Data.DataColumn(
                        RefsDPMNetworkColumnName,
                        typeof(System.String));
                    col.AllowDBNull = true;
                    col.DefaultValue = string.Empty;
                    Table.Columns.Add(col);
                }

                this._wrapper = new global::ZalveLia.ObviFen.Control.Isa5ExportedBindingGroup();
                this._wrapper.SetRow(this);
                return this._wrapper;
            }

            public void SetInitialValues()
            {
                this.GroupComment = System.String.Empty;
                this.GroupID = this.Table.Rows.Count + 1;
                this.RefNet = 2;
            }

            public string RefsDPMNetwork
            {
                get
                {
                    return IsNull(RefsDPMNetworkColumnName)
                        ? String.Empty
                        : (string) this[RefsDPMNetworkColumnName];
                }
                set
                {
                    if (value.Trim() == String.Empty)
                        this[RefsDPMNetworkColumnName] = DBNull.Value;
                    else
                        this[RefsDPMNetworkColumnName] = value;
                }
            }

            public bool IsRefsDPMNetworkNull()
            {
                return IsNull(RefsDPMNetworkColumnName);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ExportedBindingGroupsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableExportedBindingGroups = ((ExportedBindingGroupsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string GroupComment {
                get {
                    try {
                        return ((string)(this[this.tableExportedBindingGroups.GroupCommentColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GroupComment\' in table \'ExportedBindingGroups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableExportedBindingGroups.GroupCommentColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GroupID {
                get {
                    try {
                        return ((int)(this[this.tableExportedBindingGroups.GroupIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GroupID\' in table \'ExportedBindingGroups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableExportedBindingGroups.GroupIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefNet {
                get {
                    try {
                        return ((int)(this[this.tableExportedBindingGroups.RefNetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'ExportedBindingGroups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableExportedBindingGroups.RefNetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    try {
                        return ((int)(this[this.tableExportedBindingGroups.RefResourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'ExportedBindingGroups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableExportedBindingGroups.RefResourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefExportedBindingGroup {
                get {
                    return ((int)(this[this.tableExportedBindingGroups.RefExportedBindingGroupColumn]));
                }
                set {
                    this[this.tableExportedBindingGroups.RefExportedBindingGroupColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NetworkRow NetworkRow {
                get {
                    return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_ExportedBindingGroups_RefNet"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Network_ExportedBindingGroups_RefNet"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResourcesRow ResourcesRow {
                get {
                    return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_ExportedBindingGroups_RefResource"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Resources_ExportedBindingGroups_RefResource"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupCommentNull() {
                return this.IsNull(this.tableExportedBindingGroups.GroupCommentColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupCommentNull() {
                this[this.tableExportedBindingGroups.GroupCommentColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupIDNull() {
                return this.IsNull(this.tableExportedBindingGroups.GroupIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupIDNull() {
                this[this.tableExportedBindingGroups.GroupIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefNetNull() {
                return this.IsNull(this.tableExportedBindingGroups.RefNetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefNetNull() {
                this[this.tableExportedBindingGroups.RefNetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefResourceNull() {
                return this.IsNull(this.tableExportedBindingGroups.RefResourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefResourceNull() {
                this[this.tableExportedBindingGroups.RefResourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ExportedBindingVarsRow[] GetExportedBindingVarsRows() {
                if ((this.Table.ChildRelations["ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup"] == null)) {
                    return new ExportedBindingVarsRow[0];
                }
                else {
                    return ((ExportedBindingVarsRow[])(this.GetChildRows(this.Table.ChildRelations["ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ExportedBindingVarsRow : global::System.Data.DataRow
        {
            private global::ZalveLia.ObviFen.Control.Isa5ExportedBindingVariable _wrapper;
            
            private ExportedBindingVarsDataTable tableExportedBindingVars;

            internal global::ZalveLia.ObviFen.Control.Isa5ExportedBindingVariable GetWrapper()
            {
                return this._wrapper ?? this.InitializeWrapper();
            }

            private global::ZalveLia.ObviFen.Control.Isa5ExportedBindingVariable InitializeWrapper()
            {
                if (!Table.Columns.Contains(Is1499ColumnName))
                {
                    global::System.Data.DataColumn col = new global::System.Data.DataColumn(
                        Is1499ColumnName,
                        typeof(System.Boolean));
                    col.AllowDBNull = false;
                    col.DefaultValue = false;
                    Table.Columns.Add(col);
                }

                if (!Table.Columns.Contains("IsComplexMember"))
                {
                    DataColumn col = new DataColumn("IsComplexMember", typeof(Boolean));
                    col.DefaultValue = false;
                    Table.Columns.Add(col);
                }

                if (!Table.Columns.Contains("ComplexMemberName"))
                {
                    DataColumn col = new DataColumn("ComplexMemberName", typeof(String));
                    col.AllowDBNull = true;
                    col.DefaultValue = string.Empty;
                    Table.Columns.Add(col);
                }

                this._wrapper = new global::ZalveLia.ObviFen.Control.Isa5ExportedBindingVariable();
                this._wrapper.SetRow(this);
                return this._wrapper;
            }

            public bool Is1499
            {
                get
                {
                    return ((bool) this[Is1499ColumnName]);
                }
                set
                {
                    this[Is1499ColumnName] = value;
                }
            }

            public bool IsComplexMember
            {
                get
                {
                    try {
                        return ((bool)(this["IsComplexMember"]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'IsComplexMember\' in table \'ExportedBindingVars\' is DBNull.", e);
                    }
                }
                set {
                    this["IsComplexMember"] = value;
                }
            }

            public string ComplexMemberName
            {
                get
                {
                    return this.IsNull("ComplexMemberName") ?
                        string.Empty : (string)this["ComplexMemberName"];
                }
                set
                {
                    if (value.Trim() == string.Empty)
                        this["ComplexMemberName"] = DBNull.Value;
                    else
                        this["ComplexMemberName"] = value;
                }
            }

            public bool ComplexMemberNameNull()
            {
                return IsNull("ComplexMemberName");
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ExportedBindingVarsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableExportedBindingVars = ((ExportedBindingVarsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefExportedBindingGroup {
                get {
                    try {
                        return ((int)(this[this.tableExportedBindingVars.RefExportedBindingGroupColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefExportedBindingGroup\' in table \'ExportedBindingVars\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableExportedBindingVars.RefExportedBindingGroupColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefSymbol {
                get {
                    try {
                        return ((int)(this[this.tableExportedBindingVars.RefSymbolColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefSymbol\' in table \'ExportedBindingVars\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableExportedBindingVars.RefSymbolColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefExportedBindingVar
            {
                get
                {
                    return ((int)(this[this.tableExportedBindingVars.RefExportedBindingVarColumn]));
                }
                set
                {
                    this[this.tableExportedBindingVars.RefExportedBindingVarColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ExportedBindingGroupsRow ExportedBindingGroupsRow {
                get {
                    return ((ExportedBindingGroupsRow)(this.GetParentRow(this.Table.ParentRelations["ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup"]);
                }
            }
        }
    }
}

#pragma warning restore 1591
