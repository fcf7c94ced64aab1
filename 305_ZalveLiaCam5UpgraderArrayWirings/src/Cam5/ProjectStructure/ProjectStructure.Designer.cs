namespace ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.ProjectStructure {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                this.Reset();
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["Defines"] != null)) {
                    base.Tables.Add(new DefinesDataTable(ds.Tables["Defines"]));
                }
                if ((ds.Tables["History"] != null)) {
                    base.Tables.Add(new HistoryDataTable(ds.Tables["History"]));
                }
                if ((ds.Tables["Reserved words"] != null)) {
                    base.Tables.Add(new Reserved_wordsDataTable(ds.Tables["Reserved words"]));
                }
                if ((ds.Tables["Libraries"] != null)) {
                    base.Tables.Add(new LibrariesDataTable(ds.Tables["Libraries"]));
                }
                if ((ds.Tables["Definition type"] != null)) {
                    base.Tables.Add(new Definition_typeDataTable(ds.Tables["Definition type"]));
                }
                if ((ds.Tables["Fields"] != null)) {
                    base.Tables.Add(new FieldsDataTable(ds.Tables["Fields"]));
                }
                if ((ds.Tables["NetworkList"] != null)) {
                    base.Tables.Add(new NetworkListDataTable(ds.Tables["NetworkList"]));
                }
                if ((ds.Tables["Net Parameters"] != null)) {
                    base.Tables.Add(new Net_ParametersDataTable(ds.Tables["Net Parameters"]));
                }
                if ((ds.Tables["OEM parameter"] != null)) {
                    base.Tables.Add(new OEM_parameterDataTable(ds.Tables["OEM parameter"]));
                }
                if ((ds.Tables["Array type dimension"] != null)) {
                    base.Tables.Add(new Array_type_dimensionDataTable(ds.Tables["Array type dimension"]));
                }
                if ((ds.Tables["ComplexInstanceList"] != null)) {
                    base.Tables.Add(new ComplexInstanceListDataTable(ds.Tables["ComplexInstanceList"]));
                }
                if ((ds.Tables["BoardList"] != null)) {
                    base.Tables.Add(new BoardListDataTable(ds.Tables["BoardList"]));
                }
                if ((ds.Tables["ResPara"] != null)) {
                    base.Tables.Add(new ResParaDataTable(ds.Tables["ResPara"]));
                }
                if ((ds.Tables["TargetPOUList"] != null)) {
                    base.Tables.Add(new TargetPOUListDataTable(ds.Tables["TargetPOUList"]));
                }
                if ((ds.Tables["Programs"] != null)) {
                    base.Tables.Add(new ProgramsDataTable(ds.Tables["Programs"]));
                }
                if ((ds.Tables["Functions"] != null)) {
                    base.Tables.Add(new FunctionsDataTable(ds.Tables["Functions"]));
                }
                if ((ds.Tables["Function blocks"] != null)) {
                    base.Tables.Add(new Function_blocksDataTable(ds.Tables["Function blocks"]));
                }
                if ((ds.Tables["Functions and FB Parameters"] != null)) {
                    base.Tables.Add(new Functions_and_FB_ParametersDataTable(ds.Tables["Functions and FB Parameters"]));
                }
                if ((ds.Tables["FFB parameters dimension"] != null)) {
                    base.Tables.Add(new FFB_parameters_dimensionDataTable(ds.Tables["FFB parameters dimension"]));
                }
                if ((ds.Tables["Binding error symbols"] != null)) {
                    base.Tables.Add(new Binding_error_symbolsDataTable(ds.Tables["Binding error symbols"]));
                }
                if ((ds.Tables["Resource links"] != null)) {
                    base.Tables.Add(new Resource_linksDataTable(ds.Tables["Resource links"]));
                }
                if ((ds.Tables["ResIXDNet"] != null)) {
                    base.Tables.Add(new ResIXDNetDataTable(ds.Tables["ResIXDNet"]));
                }
                if ((ds.Tables["Instance of Net parameters"] != null)) {
                    base.Tables.Add(new Instance_of_Net_parametersDataTable(ds.Tables["Instance of Net parameters"]));
                }
                if ((ds.Tables["Instance of ResPara"] != null)) {
                    base.Tables.Add(new Instance_of_ResParaDataTable(ds.Tables["Instance of ResPara"]));
                }
                if ((ds.Tables["Instance of VarNetPara"] != null)) {
                    base.Tables.Add(new Instance_of_VarNetParaDataTable(ds.Tables["Instance of VarNetPara"]));
                }
                if ((ds.Tables["Connections"] != null)) {
                    base.Tables.Add(new ConnectionsDataTable(ds.Tables["Connections"]));
                }
                if ((ds.Tables["Instance of ConnectPara"] != null)) {
                    base.Tables.Add(new Instance_of_ConnectParaDataTable(ds.Tables["Instance of ConnectPara"]));
                }
                if ((ds.Tables["Instance of ConnectPara for a resource"] != null)) {
                    base.Tables.Add(new Instance_of_ConnectPara_for_a_resourceDataTable(ds.Tables["Instance of ConnectPara for a resource"]));
                }
                if ((ds.Tables["Instance of device"] != null)) {
                    base.Tables.Add(new Instance_of_deviceDataTable(ds.Tables["Instance of device"]));
                }
                if ((ds.Tables["Instance of Oem parameters"] != null)) {
                    base.Tables.Add(new Instance_of_Oem_parametersDataTable(ds.Tables["Instance of Oem parameters"]));
                }
                if ((ds.Tables["Instance of Exported VarNetPara"] != null)) {
                    base.Tables.Add(new Instance_of_Exported_VarNetParaDataTable(ds.Tables["Instance of Exported VarNetPara"]));
                }
                if ((ds.Tables["Code for resource"] != null)) {
                    base.Tables.Add(new Code_for_resourceDataTable(ds.Tables["Code for resource"]));
                }
                if ((ds.Tables["Code for target"] != null)) {
                    base.Tables.Add(new Code_for_targetDataTable(ds.Tables["Code for target"]));
                }
                if ((ds.Tables["Group"] != null)) {
                    base.Tables.Add(new GroupDataTable(ds.Tables["Group"]));
                }
                if ((ds.Tables["User defined system variables"] != null)) {
                    base.Tables.Add(new User_defined_system_variablesDataTable(ds.Tables["User defined system variables"]));
                }
                if ((ds.Tables["Interrupt"] != null)) {
                    base.Tables.Add(new InterruptDataTable(ds.Tables["Interrupt"]));
                }
                if ((ds.Tables["Instance of Interrupt"] != null)) {
                    base.Tables.Add(new Instance_of_InterruptDataTable(ds.Tables["Instance of Interrupt"]));
                }
                if ((ds.Tables["Instance of user defined system variables"] != null)) {
                    base.Tables.Add(new Instance_of_user_defined_system_variablesDataTable(ds.Tables["Instance of user defined system variables"]));
                }
                if ((ds.Tables["TargetFeatureDefinition"] != null)) {
                    base.Tables.Add(new TargetFeatureDefinitionDataTable(ds.Tables["TargetFeatureDefinition"]));
                }
                if ((ds.Tables["TargetCustomFields"] != null)) {
                    base.Tables.Add(new TargetCustomFieldsDataTable(ds.Tables["TargetCustomFields"]));
                }
                if ((ds.Tables["TargetLanguageDefinition"] != null)) {
                    base.Tables.Add(new TargetLanguageDefinitionDataTable(ds.Tables["TargetLanguageDefinition"]));
                }
                if ((ds.Tables["TargetStdPOUs"] != null)) {
                    base.Tables.Add(new TargetStdPOUsDataTable(ds.Tables["TargetStdPOUs"]));
                }
                if ((ds.Tables["TargetFeatureSupport"] != null)) {
                    base.Tables.Add(new TargetFeatureSupportDataTable(ds.Tables["TargetFeatureSupport"]));
                }
                if ((ds.Tables["TargetLanguageSupport"] != null)) {
                    base.Tables.Add(new TargetLanguageSupportDataTable(ds.Tables["TargetLanguageSupport"]));
                }
                if ((ds.Tables["TargetStdPOUSupport"] != null)) {
                    base.Tables.Add(new TargetStdPOUSupportDataTable(ds.Tables["TargetStdPOUSupport"]));
                }
                if ((ds.Tables["TargetDataTypeSupport"] != null)) {
                    base.Tables.Add(new TargetDataTypeSupportDataTable(ds.Tables["TargetDataTypeSupport"]));
                }
                if ((ds.Tables["Resources"] != null)) {
                    base.Tables.Add(new ResourcesDataTable(ds.Tables["Resources"]));
                }
                if ((ds.Tables["Configurations"] != null)) {
                    base.Tables.Add(new ConfigurationsDataTable(ds.Tables["Configurations"]));
                }
                if ((ds.Tables["Project"] != null)) {
                    base.Tables.Add(new ProjectDataTable(ds.Tables["Project"]));
                }
                if ((ds.Tables["Target"] != null)) {
                    base.Tables.Add(new TargetDataTable(ds.Tables["Target"]));
                }
                if ((ds.Tables["Network"] != null)) {
                    base.Tables.Add(new NetworkDataTable(ds.Tables["Network"]));
                }
                if ((ds.Tables["ConnectPara"] != null)) {
                    base.Tables.Add(new ConnectParaDataTable(ds.Tables["ConnectPara"]));
                }
                if ((ds.Tables["I/O device"] != null)) {
                    base.Tables.Add(new _I_O_deviceDataTable(ds.Tables["I/O device"]));
                }
                if ((ds.Tables["VarNetPara"] != null)) {
                    base.Tables.Add(new VarNetParaDataTable(ds.Tables["VarNetPara"]));
                }
                if ((ds.Tables["DPM Network"] != null)) {
                    base.Tables.Add(new DPM_NetworkDataTable(ds.Tables["DPM Network"]));
                }
                if ((ds.Tables["Exchange data"] != null)) {
                    base.Tables.Add(new Exchange_dataDataTable(ds.Tables["Exchange data"]));
                }
                if ((ds.Tables["Symbols"] != null)) {
                    base.Tables.Add(new SymbolsDataTable(ds.Tables["Symbols"]));
                }
                if ((ds.Tables["ImportedBindingGroups"] != null)) {
                    base.Tables.Add(new ImportedBindingGroupsDataTable(ds.Tables["ImportedBindingGroups"]));
                }
                if ((ds.Tables["ImportedBindingVars"] != null)) {
                    base.Tables.Add(new ImportedBindingVarsDataTable(ds.Tables["ImportedBindingVars"]));
                }
                if ((ds.Tables["Resource properties"] != null)) {
                    base.Tables.Add(new Resource_propertiesDataTable(ds.Tables["Resource properties"]));
                }
                if ((ds.Tables["POUs"] != null)) {
                    base.Tables.Add(new POUsDataTable(ds.Tables["POUs"]));
                }
                if ((ds.Tables["Instance of Imported VarNetPara"] != null)) {
                    base.Tables.Add(new Instance_of_Imported_VarNetParaDataTable(ds.Tables["Instance of Imported VarNetPara"]));
                }
                if ((ds.Tables["ExportedBindingVars"] != null)) {
                    base.Tables.Add(new ExportedBindingVarsDataTable(ds.Tables["ExportedBindingVars"]));
                }
                if ((ds.Tables["ExportedBindingGroups"] != null)) {
                    base.Tables.Add(new ExportedBindingGroupsDataTable(ds.Tables["ExportedBindingGroups"]));
                }
                if ((ds.Tables["ResNetPara"] != null)) {
                    base.Tables.Add(new ResNetParaDataTable(ds.Tables["ResNetPara"]));
                }
                if ((ds.Tables["I/O Symbols"] != null)) {
                    base.Tables.Add(new _I_O_SymbolsDataTable(ds.Tables["I/O Symbols"]));
                }
                if ((ds.Tables["Dimension"] != null)) {
                    base.Tables.Add(new DimensionDataTable(ds.Tables["Dimension"]));
                }
                if ((ds.Tables["Instance of ResNetPara"] != null)) {
                    base.Tables.Add(new Instance_of_ResNetParaDataTable(ds.Tables["Instance of ResNetPara"]));
                }
                if ((ds.Tables["Variable Groups"] != null)) {
                    base.Tables.Add(new Variable_GroupsDataTable(ds.Tables["Variable Groups"]));
                }
                if ((ds.Tables["OEM channel parameter"] != null)) {
                    base.Tables.Add(new OEM_channel_parameterDataTable(ds.Tables["OEM channel parameter"]));
                }
                if ((ds.Tables["Instance of Oem channel parameters"] != null)) {
                    base.Tables.Add(new Instance_of_Oem_channel_parametersDataTable(ds.Tables["Instance of Oem channel parameters"]));
                }
                if ((ds.Tables["C POU polymorphic inputs"] != null)) {
                    base.Tables.Add(new C_POU_polymorphic_inputsDataTable(ds.Tables["C POU polymorphic inputs"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXml(reader);
                this.InitVars();
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        internal void InitVars() {
            this.InitVars(true);
        }
    }
}
