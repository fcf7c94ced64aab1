namespace ZalveLia.ObviFen
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public partial class ProjectStructure : DataSet
    {
        protected override void InitializeDerivedDataSet()
        {
            BeginInit();
            InitClass();
            EndInit();
        }

        public override DataSet Clone()
        {
            ProjectStructure structure = (ProjectStructure) base.Clone();
            structure.InitVars();
            structure.SchemaSerializationMode = this.SchemaSerializationMode;
            return structure;
        }

        internal void InitVars()
        {
            this.InitVars(true);
        }

        protected override bool ShouldSerializeRelations()
        {
            return false;
        }

        protected override bool ShouldSerializeTables()
        {
            return false;
        }

        protected override void ReadXmlSerializable(XmlReader reader)
        {
            if (base.DetermineSchemaSerializationMode(reader) == SchemaSerializationMode.IncludeSchema)
            {
                this.Reset();
                DataSet dataSet = new DataSet();
                dataSet.ReadXml(reader);
                if (dataSet.Tables["Defines"] != null)
                {
                    base.Tables.Add(new DefinesDataTable(dataSet.Tables["Defines"]));
                }
                if (dataSet.Tables["History"] != null)
                {
                    base.Tables.Add(new HistoryDataTable(dataSet.Tables["History"]));
                }
                if (dataSet.Tables["Reserved words"] != null)
                {
                    base.Tables.Add(new Reserved_wordsDataTable(dataSet.Tables["Reserved words"]));
                }
                if (dataSet.Tables["Libraries"] != null)
                {
                    base.Tables.Add(new LibrariesDataTable(dataSet.Tables["Libraries"]));
                }
                if (dataSet.Tables["Target"] != null)
                {
                    base.Tables.Add(new TargetDataTable(dataSet.Tables["Target"]));
                }
                if (dataSet.Tables["Definition type"] != null)
                {
                    base.Tables.Add(new Definition_typeDataTable(dataSet.Tables["Definition type"]));
                }
                if (dataSet.Tables["Fields"] != null)
                {
                    base.Tables.Add(new FieldsDataTable(dataSet.Tables["Fields"]));
                }
                if (dataSet.Tables["Network"] != null)
                {
                    base.Tables.Add(new NetworkDataTable(dataSet.Tables["Network"]));
                }
                if (dataSet.Tables["NetworkList"] != null)
                {
                    base.Tables.Add(new NetworkListDataTable(dataSet.Tables["NetworkList"]));
                }
                if (dataSet.Tables["Net Parameters"] != null)
                {
                    base.Tables.Add(new Net_ParametersDataTable(dataSet.Tables["Net Parameters"]));
                }
                if (dataSet.Tables["ResNetPara"] != null)
                {
                    base.Tables.Add(new ResNetParaDataTable(dataSet.Tables["ResNetPara"]));
                }
                if (dataSet.Tables["VarNetPara"] != null)
                {
                    base.Tables.Add(new VarNetParaDataTable(dataSet.Tables["VarNetPara"]));
                }
                if (dataSet.Tables["I/O device"] != null)
                {
                    base.Tables.Add(new _I_O_deviceDataTable(dataSet.Tables["I/O device"]));
                }
                if (dataSet.Tables["OEM parameter"] != null)
                {
                    base.Tables.Add(new OEM_parameterDataTable(dataSet.Tables["OEM parameter"]));
                }
                if (dataSet.Tables["Array type dimension"] != null)
                {
                    base.Tables.Add(new Array_type_dimensionDataTable(dataSet.Tables["Array type dimension"]));
                }
                if (dataSet.Tables["ComplexInstanceList"] != null)
                {
                    base.Tables.Add(new ComplexInstanceListDataTable(dataSet.Tables["ComplexInstanceList"]));
                }
                if (dataSet.Tables["BoardList"] != null)
                {
                    base.Tables.Add(new BoardListDataTable(dataSet.Tables["BoardList"]));
                }
                if (dataSet.Tables["ResPara"] != null)
                {
                    base.Tables.Add(new ResParaDataTable(dataSet.Tables["ResPara"]));
                }
                if (dataSet.Tables["Project"] != null)
                {
                    base.Tables.Add(new ProjectDataTable(dataSet.Tables["Project"]));
                }
                if (dataSet.Tables["Configurations"] != null)
                {
                    base.Tables.Add(new ConfigurationsDataTable(dataSet.Tables["Configurations"]));
                }
                if (dataSet.Tables["Resources"] != null)
                {
                    base.Tables.Add(new ResourcesDataTable(dataSet.Tables["Resources"]));
                }
                if (dataSet.Tables["Resource properties"] != null)
                {
                    base.Tables.Add(new Resource_propertiesDataTable(dataSet.Tables["Resource properties"]));
                }
                if (dataSet.Tables["POUs"] != null)
                {
                    base.Tables.Add(new POUsDataTable(dataSet.Tables["POUs"]));
                }
                if (dataSet.Tables["TargetPOUList"] != null)
                {
                    base.Tables.Add(new TargetPOUListDataTable(dataSet.Tables["TargetPOUList"]));
                }
                if (dataSet.Tables["Programs"] != null)
                {
                    base.Tables.Add(new ProgramsDataTable(dataSet.Tables["Programs"]));
                }
                if (dataSet.Tables["Functions"] != null)
                {
                    base.Tables.Add(new FunctionsDataTable(dataSet.Tables["Functions"]));
                }
                if (dataSet.Tables["Function blocks"] != null)
                {
                    base.Tables.Add(new Function_blocksDataTable(dataSet.Tables["Function blocks"]));
                }
                if (dataSet.Tables["Functions and FB Parameters"] != null)
                {
                    base.Tables.Add(new Functions_and_FB_ParametersDataTable(dataSet.Tables["Functions and FB Parameters"]));
                }
                if (dataSet.Tables["FFB parameters dimension"] != null)
                {
                    base.Tables.Add(new FFB_parameters_dimensionDataTable(dataSet.Tables["FFB parameters dimension"]));
                }
                if (dataSet.Tables["Symbols"] != null)
                {
                    base.Tables.Add(new SymbolsDataTable(dataSet.Tables["Symbols"]));
                }
                if (dataSet.Tables["I/O Symbols"] != null)
                {
                    base.Tables.Add(new _I_O_SymbolsDataTable(dataSet.Tables["I/O Symbols"]));
                }
                if (dataSet.Tables["Binding error symbols"] != null)
                {
                    base.Tables.Add(new Binding_error_symbolsDataTable(dataSet.Tables["Binding error symbols"]));
                }
                if (dataSet.Tables["Dimension"] != null)
                {
                    base.Tables.Add(new DimensionDataTable(dataSet.Tables["Dimension"]));
                }
                if (dataSet.Tables["Resource links"] != null)
                {
                    base.Tables.Add(new Resource_linksDataTable(dataSet.Tables["Resource links"]));
                }
                if (dataSet.Tables["ResIXDNet"] != null)
                {
                    base.Tables.Add(new ResIXDNetDataTable(dataSet.Tables["ResIXDNet"]));
                }
                if (dataSet.Tables["DPM Network"] != null)
                {
                    base.Tables.Add(new DPM_NetworkDataTable(dataSet.Tables["DPM Network"]));
                }
                if (dataSet.Tables["Instance of Net parameters"] != null)
                {
                    base.Tables.Add(new Instance_of_Net_parametersDataTable(dataSet.Tables["Instance of Net parameters"]));
                }
                if (dataSet.Tables["Instance of ResPara"] != null)
                {
                    base.Tables.Add(new Instance_of_ResParaDataTable(dataSet.Tables["Instance of ResPara"]));
                }
                if (dataSet.Tables["Instance of ResNetPara"] != null)
                {
                    base.Tables.Add(new Instance_of_ResNetParaDataTable(dataSet.Tables["Instance of ResNetPara"]));
                }
                if (dataSet.Tables["Instance of VarNetPara"] != null)
                {
                    base.Tables.Add(new Instance_of_VarNetParaDataTable(dataSet.Tables["Instance of VarNetPara"]));
                }
                if (dataSet.Tables["ConnectPara"] != null)
                {
                    base.Tables.Add(new ConnectParaDataTable(dataSet.Tables["ConnectPara"]));
                }
                if (dataSet.Tables["Connections"] != null)
                {
                    base.Tables.Add(new ConnectionsDataTable(dataSet.Tables["Connections"]));
                }
                if (dataSet.Tables["Instance of ConnectPara"] != null)
                {
                    base.Tables.Add(new Instance_of_ConnectParaDataTable(dataSet.Tables["Instance of ConnectPara"]));
                }
                if (dataSet.Tables["Instance of ConnectPara for a resource"] != null)
                {
                    base.Tables.Add(new Instance_of_ConnectPara_for_a_resourceDataTable(dataSet.Tables["Instance of ConnectPara for a resource"]));
                }
                if (dataSet.Tables["Instance of device"] != null)
                {
                    base.Tables.Add(new Instance_of_deviceDataTable(dataSet.Tables["Instance of device"]));
                }
                if (dataSet.Tables["Instance of Oem parameters"] != null)
                {
                    base.Tables.Add(new Instance_of_Oem_parametersDataTable(dataSet.Tables["Instance of Oem parameters"]));
                }
                if (dataSet.Tables["Exchange data"] != null)
                {
                    base.Tables.Add(new Exchange_dataDataTable(dataSet.Tables["Exchange data"]));
                }
                if (dataSet.Tables["ExportedBindingGroups"] != null)
                {
                    base.Tables.Add(new ExportedBindingGroupsDataTable(dataSet.Tables["ExportedBindingGroups"]));
                }
                if (dataSet.Tables["ExportedBindingVars"] != null)
                {
                    base.Tables.Add(new ExportedBindingVarsDataTable(dataSet.Tables["ExportedBindingVars"]));
                }
                if (dataSet.Tables["Instance of Exported VarNetPara"] != null)
                {
                    base.Tables.Add(new Instance_of_Exported_VarNetParaDataTable(dataSet.Tables["Instance of Exported VarNetPara"]));
                }
                if (dataSet.Tables["ImportedBindingGroups"] != null)
                {
                    base.Tables.Add(new ImportedBindingGroupsDataTable(dataSet.Tables["ImportedBindingGroups"]));
                }
                if (dataSet.Tables["ImportedBindingVars"] != null)
                {
                    base.Tables.Add(new ImportedBindingVarsDataTable(dataSet.Tables["ImportedBindingVars"]));
                }
                if (dataSet.Tables["Code for resource"] != null)
                {
                    base.Tables.Add(new Code_for_resourceDataTable(dataSet.Tables["Code for resource"]));
                }
                if (dataSet.Tables["Code for target"] != null)
                {
                    base.Tables.Add(new Code_for_targetDataTable(dataSet.Tables["Code for target"]));
                }
                if (dataSet.Tables["Group"] != null)
                {
                    base.Tables.Add(new GroupDataTable(dataSet.Tables["Group"]));
                }
                if (dataSet.Tables["User defined system variables"] != null)
                {
                    base.Tables.Add(new User_defined_system_variablesDataTable(dataSet.Tables["User defined system variables"]));
                }
                if (dataSet.Tables["Interrupt"] != null)
                {
                    base.Tables.Add(new InterruptDataTable(dataSet.Tables["Interrupt"]));
                }
                if (dataSet.Tables["Instance of Interrupt"] != null)
                {
                    base.Tables.Add(new Instance_of_InterruptDataTable(dataSet.Tables["Instance of Interrupt"]));
                }
                if (dataSet.Tables["Instance of user defined system variables"] != null)
                {
                    base.Tables.Add(new Instance_of_user_defined_system_variablesDataTable(dataSet.Tables["Instance of user defined system variables"]));
                }
                if (dataSet.Tables["TargetFeatureDefinition"] != null)
                {
                    base.Tables.Add(new TargetFeatureDefinitionDataTable(dataSet.Tables["TargetFeatureDefinition"]));
                }
                if (dataSet.Tables["TargetCustomFields"] != null)
                {
                    base.Tables.Add(new TargetCustomFieldsDataTable(dataSet.Tables["TargetCustomFields"]));
                }
                if (dataSet.Tables["TargetLanguageDefinition"] != null)
                {
                    base.Tables.Add(new TargetLanguageDefinitionDataTable(dataSet.Tables["TargetLanguageDefinition"]));
                }
                if (dataSet.Tables["TargetStdPOUs"] != null)
                {
                    base.Tables.Add(new TargetStdPOUsDataTable(dataSet.Tables["TargetStdPOUs"]));
                }
                if (dataSet.Tables["TargetFeatureSupport"] != null)
                {
                    base.Tables.Add(new TargetFeatureSupportDataTable(dataSet.Tables["TargetFeatureSupport"]));
                }
                if (dataSet.Tables["TargetLanguageSupport"] != null)
                {
                    base.Tables.Add(new TargetLanguageSupportDataTable(dataSet.Tables["TargetLanguageSupport"]));
                }
                if (dataSet.Tables["TargetStdPOUSupport"] != null)
                {
                    base.Tables.Add(new TargetStdPOUSupportDataTable(dataSet.Tables["TargetStdPOUSupport"]));
                }
                if (dataSet.Tables["TargetDataTypeSupport"] != null)
                {
                    base.Tables.Add(new TargetDataTypeSupportDataTable(dataSet.Tables["TargetDataTypeSupport"]));
                }
                base.DataSetName = dataSet.DataSetName;
                base.Prefix = dataSet.Prefix;
                base.Namespace = dataSet.Namespace;
                base.Locale = dataSet.Locale;
                base.CaseSensitive = dataSet.CaseSensitive;
                base.EnforceConstraints = dataSet.EnforceConstraints;
                this.Merge(dataSet, false, MissingSchemaAction.Add);
                this.InitVars();
            }
            else
            {
                base.ReadXml(reader);
                this.InitVars();
            }
        }

        protected override XmlSchema GetSchemaSerializable()
        {
            MemoryStream w = new MemoryStream();
            base.WriteXmlSchema(new XmlTextWriter(w, null));
            w.Position = 0L;
            return XmlSchema.Read(new XmlTextReader(w), null);
        }

        [Browsable(false), DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Code_for_resourceDataTable Code_for_resource
        {
            get
            {
                return this.tableCode_for_resource;
            }
        }

        [DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
        public Code_for_targetDataTable Code_for_target
        {
            get
            {
                return this.tableCode_for_target;
            }
        }

        [DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTableCollection Tables
        {
            get
            {
                return base.Tables;
            }
        }

        [DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataRelationCollection Relations
        {
            get
            {
                return base.Relations;
            }
        }

        [Browsable(false), DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Exchange_dataDataTable Exchange_data
        {
            get
            {
                return this.tableExchange_data;
            }
        }

        [DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
        public ExportedBindingGroupsDataTable ExportedBindingGroups
        {
            get
            {
                return this.tableExportedBindingGroups;
            }
        }

        [Browsable(false), DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ExportedBindingVarsDataTable ExportedBindingVars
        {
            get
            {
                return this.tableExportedBindingVars;
            }
        }

        [DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
        public GroupDataTable Group
        {
            get
            {
                return this.tableGroup;
            }
        }

        [DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
        public ImportedBindingGroupsDataTable ImportedBindingGroups
        {
            get
            {
                return this.tableImportedBindingGroups;
            }
        }

        [Browsable(false), DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ImportedBindingVarsDataTable ImportedBindingVars
        {
            get
            {
                return this.tableImportedBindingVars;
            }
        }

        [Browsable(false), DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public InterruptDataTable Interrupt
        {
            get
            {
                return this.tableInterrupt;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DebuggerNonUserCode]
        public User_defined_system_variablesDataTable User_defined_system_variables
        {
            get
            {
                return this.tableUser_defined_system_variables;
            }
        }

        [DebuggerNonUserCode, Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override SchemaSerializationMode SchemaSerializationMode
        {
            get
            {
                return this._schemaSerializationMode;
            }
            set
            {
                this._schemaSerializationMode = value;
            }
        }

        [DebuggerNonUserCode, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Instance_of_ConnectPara_for_a_resourceDataTable Instance_of_ConnectPara_for_a_resource
        {
            get
            {
                return this.tableInstance_of_ConnectPara_for_a_resource;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DebuggerNonUserCode]
        public Instance_of_deviceDataTable Instance_of_device
        {
            get
            {
                return this.tableInstance_of_device;
            }
        }

        [Browsable(false), DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Instance_of_Oem_parametersDataTable Instance_of_Oem_parameters
        {
            get
            {
                return this.tableInstance_of_Oem_parameters;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DebuggerNonUserCode]
        public Instance_of_Exported_VarNetParaDataTable Instance_of_Exported_VarNetPara
        {
            get
            {
                return this.tableInstance_of_Exported_VarNetPara;
            }
        }

        [Browsable(false), DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Instance_of_InterruptDataTable Instance_of_Interrupt
        {
            get
            {
                return this.tableInstance_of_Interrupt;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DebuggerNonUserCode]
        public Instance_of_user_defined_system_variablesDataTable Instance_of_user_defined_system_variables
        {
            get
            {
                return this.tableInstance_of_user_defined_system_variables;
            }
        }

        [DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
        public TargetFeatureDefinitionDataTable TargetFeatureDefinition
        {
            get
            {
                return this.tableTargetFeatureDefinition;
            }
        }

        [DebuggerNonUserCode, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TargetCustomFieldsDataTable TargetCustomFields
        {
            get
            {
                return this.tableTargetCustomFields;
            }
        }

        [DebuggerNonUserCode, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TargetLanguageDefinitionDataTable TargetLanguageDefinition
        {
            get
            {
                return this.tableTargetLanguageDefinition;
            }
        }

        [Browsable(false), DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TargetStdPOUsDataTable TargetStdPOUs
        {
            get
            {
                return this.tableTargetStdPOUs;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DebuggerNonUserCode]
        public TargetFeatureSupportDataTable TargetFeatureSupport
        {
            get
            {
                return this.tableTargetFeatureSupport;
            }
        }

        [Browsable(false), DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TargetLanguageSupportDataTable TargetLanguageSupport
        {
            get
            {
                return this.tableTargetLanguageSupport;
            }
        }

        [DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
        public TargetStdPOUSupportDataTable TargetStdPOUSupport
        {
            get
            {
                return this.tableTargetStdPOUSupport;
            }
        }

        [Browsable(false), DebuggerNonUserCode, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TargetDataTypeSupportDataTable TargetDataTypeSupport
        {
            get
            {
                return this.tableTargetDataTypeSupport;
            }
        }
    }
}
