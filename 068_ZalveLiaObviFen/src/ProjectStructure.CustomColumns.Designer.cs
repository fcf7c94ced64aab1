#pragma warning disable 1591

namespace ZalveLia.ObviFen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {

        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProjectStructure() {
            this.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }

        public void AddCustomColumns() {
            System.Collections.Generic.List<System.Data.DataTable> tables = new System.Collections.Generic.List<System.Data.DataTable>() { Fields, Definition_type, Functions_and_FB_Parameters, Symbols };
            foreach (System.Data.DataTable table in tables) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(AttributesColumnName, typeof(int));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = 0;
                table.Columns.Add(addedColumn);
            }

            if (!Project.Columns.Contains(CamIdColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(CamIdColumnName, typeof(string));
                addedColumn.DefaultValue = string.Empty;
                Project.Columns.Add(addedColumn);
            }

            if (!Resource_properties.Columns.Contains(OnlineMaxExtraPousColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(OnlineMaxExtraPousColumnName, typeof(int));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = 20;
                Resource_properties.Columns.Add(addedColumn);
            }

            if (!Resource_properties.Columns.Contains(OnlineMemorySfcColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(OnlineMemorySfcColumnName, typeof(int));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = 4096;
                Resource_properties.Columns.Add(addedColumn);
            }

            if (!ImportedBindingVars.Columns.Contains(Is1499ColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(Is1499ColumnName, typeof(bool));
                addedColumn.AllowDBNull = false;
                addedColumn.DefaultValue = false;
                ImportedBindingVars.Columns.Add(addedColumn);
            }

            if (!ExportedBindingVars.Columns.Contains(Is1499ColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(Is1499ColumnName, typeof(bool));
                addedColumn.AllowDBNull = false;
                addedColumn.DefaultValue = false;
                ExportedBindingVars.Columns.Add(addedColumn);
            }

            if (!Instance_of_ConnectPara.Columns.Contains(OrderColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(OrderColumnName, typeof(int));
                addedColumn.AllowDBNull = false;
                addedColumn.DefaultValue = 0;
                Instance_of_ConnectPara.Columns.Add(addedColumn);
            }

            if (!_tableI_O_Symbols.Columns.Contains("IsComplexMember")) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn("IsComplexMember", typeof(bool));
                addedColumn.AllowDBNull = false;
                addedColumn.DefaultValue = false;
                _tableI_O_Symbols.Columns.Add(addedColumn);
            }

            if (!_tableI_O_Symbols.Columns.Contains(IOSymbolsComplexWiringColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(IOSymbolsComplexWiringColumnName, typeof(string));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = "";
                _tableI_O_Symbols.Columns.Add(addedColumn);
            }

            if (!Target.Columns.Contains(MaxPouSizeColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(MaxPouSizeColumnName, typeof(int));
                addedColumn.AllowDBNull = false;
                addedColumn.DefaultValue = 0;
                Target.Columns.Add(addedColumn);
            }

            if (!Exchange_data.Columns.Contains(RefsDPMNetworkColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(RefsDPMNetworkColumnName, typeof(string));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = global::System.DBNull.Value;
                Exchange_data.Columns.Add(addedColumn);
            }

            if (!Symbols.Columns.Contains(RefResourceColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(RefResourceColumnName, typeof(int));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = global::System.DBNull.Value;
                Symbols.Columns.Add(addedColumn);
            }

            if (!Resource_properties.Columns.Contains(EnableCVTColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(EnableCVTColumnName, typeof(bool));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = true;
                Resource_properties.Columns.Add(addedColumn);
            }

            // 103's import copies this resource option (its default false, as the dataset of 305 gives it).
            if (!Resource_properties.Columns.Contains(ReduceBooleanExpressionEvaluationColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(ReduceBooleanExpressionEvaluationColumnName, typeof(bool));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = false;
                Resource_properties.Columns.Add(addedColumn);
            }

            if (!DPM_Network.Columns.Contains(IsWorkbenchNetworkColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(IsWorkbenchNetworkColumnName, typeof(bool));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = false;
                DPM_Network.Columns.Add(addedColumn);
            }

            if (!Network.Columns.Contains(BindingServiceColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(BindingServiceColumnName, typeof(bool));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = false;
                Network.Columns.Add(addedColumn);
            }

            if (!Network.Columns.Contains(AllowWorkbenchCommunicationsColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(AllowWorkbenchCommunicationsColumnName, typeof(bool));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = true;
                Network.Columns.Add(addedColumn);
            }

            if (!Configurations.Columns.Contains(GUIDColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(GUIDColumnName, typeof(System.Guid));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = global::System.DBNull.Value;
                Configurations.Columns.Add(addedColumn);
            }

            if (!Resources.Columns.Contains(GUIDColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(GUIDColumnName, typeof(System.Guid));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = global::System.DBNull.Value;
                Resources.Columns.Add(addedColumn);
            }

            if (!POUs.Columns.Contains(GUIDColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(GUIDColumnName, typeof(System.Guid));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = global::System.DBNull.Value;
                POUs.Columns.Add(addedColumn);
            }

            if (!Project.Columns.Contains(GUIDColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(GUIDColumnName, typeof(System.Guid));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = global::System.DBNull.Value;
                Project.Columns.Add(addedColumn);
            }

            if (!Instance_of_ResNetPara.Columns.Contains(InstanceOfResNetParaRefExportedBindingGroupColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(InstanceOfResNetParaRefExportedBindingGroupColumnName, typeof(int));
                addedColumn.AllowDBNull = false;
                addedColumn.DefaultValue = 0;
                Instance_of_ResNetPara.Columns.Add(addedColumn);
            }

            if (!Instance_of_ResNetPara.Columns.Contains(InstanceOfResNetParaRefImportedBindingGroupColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(InstanceOfResNetParaRefImportedBindingGroupColumnName, typeof(int));
                addedColumn.AllowDBNull = false;
                addedColumn.DefaultValue = 0;
                Instance_of_ResNetPara.Columns.Add(addedColumn);
            }

            if (!ExportedBindingVars.Columns.Contains("IsComplexMember")) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn("IsComplexMember", typeof(bool));
                addedColumn.DefaultValue = false;
                ExportedBindingVars.Columns.Add(addedColumn);
            }

            if (!ImportedBindingVars.Columns.Contains("IsComplexMember")) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn("IsComplexMember", typeof(bool));
                addedColumn.DefaultValue = false;
                ImportedBindingVars.Columns.Add(addedColumn);
            }

            if (!ExportedBindingVars.Columns.Contains("ComplexMemberName")) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn("ComplexMemberName", typeof(string));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = "";
                ExportedBindingVars.Columns.Add(addedColumn);
            }

            if (!ImportedBindingVars.Columns.Contains("ComplexMemberName")) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn("ComplexMemberName", typeof(string));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = "";
                ImportedBindingVars.Columns.Add(addedColumn);
            }

            _tableI_O_Symbols.PrimaryKey = new System.Data.DataColumn[] {
                    _tableI_O_Symbols.RefDeviceColumn, _tableI_O_Symbols.RefSymbolsColumn, _tableI_O_Symbols.RefInstanceColumn, _tableI_O_Symbols.OrderColumn};

            Symbols.Columns["Wiring"].MaxLength = -1;          // The setting does not survive persistence => set it again now.

            if (!_I_O_device.Columns.Contains(IODeviceIsHiddenColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(IODeviceIsHiddenColumnName, typeof(bool));
                addedColumn.AllowDBNull = false;
                addedColumn.DefaultValue = false;
                _I_O_device.Columns.Add(addedColumn);
            }

            if (!_I_O_device.Columns.Contains(IODeviceIsComplexOptionColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(IODeviceIsComplexOptionColumnName, typeof(int));
                addedColumn.AllowDBNull = true;
                _I_O_device.Columns.Add(addedColumn);
            }

            if (!Symbols.Columns.Contains(SymbolsAllowOPCWriteAccessColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(SymbolsAllowOPCWriteAccessColumnName, typeof(string));
                addedColumn.AllowDBNull = true;
                Symbols.Columns.Add(addedColumn);
            }

            if (!Configurations.Columns.Contains(OrderColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(OrderColumnName, typeof(int));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = 0;
                Configurations.Columns.Add(addedColumn);
            }

            if (!ExportedBindingGroups.Columns.Contains(RefsDPMNetworkColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(RefsDPMNetworkColumnName, typeof(string));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = global::System.DBNull.Value;
                ExportedBindingGroups.Columns.Add(addedColumn);
            }

            if (!ImportedBindingGroups.Columns.Contains(RefsDPMNetworkColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(RefsDPMNetworkColumnName, typeof(string));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = global::System.DBNull.Value;
                ImportedBindingGroups.Columns.Add(addedColumn);
            }

            if (!ImportedBindingGroups.Columns.Contains(RefNetColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(RefNetColumnName, typeof(int));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = 0;
                ImportedBindingGroups.Columns.Add(addedColumn);
            }

            if (!Symbols.Columns.Contains(RetainFlagsColumnName)) {
                System.Data.DataColumn addedColumn = new System.Data.DataColumn(RetainFlagsColumnName, typeof(string));
                addedColumn.AllowDBNull = true;
                addedColumn.DefaultValue = global::System.DBNull.Value;
                Symbols.Columns.Add(addedColumn);
            }
        }

        private static ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint CreateForeignKey(System.Data.DataTable table, ZalveLia.Acf.DataImport.IAcfDataConstraintSource foreign, System.Predicate<object[]> condition, params System.Data.DataColumn[] columns) {
            return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint(table, foreign.PrimaryKeyConstraint, condition, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraintAttribute.None, columns);
        }

        private static ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint CreateForeignKey(System.Data.DataTable table, ZalveLia.Acf.DataImport.IAcfDataConstraintSource foreign, params System.Data.DataColumn[] columns) {
            return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint(table, foreign.PrimaryKeyConstraint, columns);
        }

        private static ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint CreateForeignKeyCascade(System.Data.DataTable table, ZalveLia.Acf.DataImport.IAcfDataConstraintSource foreign, System.Predicate<object[]> condition, params System.Data.DataColumn[] columns) {
            return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint(table, foreign.PrimaryKeyConstraint, condition, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraintAttribute.AcceptDeleteCascade, columns); ;
        }

        private static ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint CreateForeignKeyInherited(System.Data.DataTable table, ZalveLia.Acf.DataImport.IAcfDataConstraintSource foreign, System.Predicate<object[]> condition, params System.Data.DataColumn[] columns) {
            return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint(table, foreign.PrimaryKeyConstraint, condition, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraintAttribute.InheritRelationColumnValue | ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraintAttribute.AcceptDeleteCascade, columns); 
        }
    }
}

#pragma warning restore 1591
