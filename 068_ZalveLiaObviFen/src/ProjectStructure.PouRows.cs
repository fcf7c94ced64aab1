namespace ZalveLia.ObviFen
{
    using ZalveLia.Acf;
    using ZalveLia.ObviFen.ComponentModel;
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Control.Iec61131;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.Linq;
    using System.Xml.Serialization;

    public partial class ProjectStructure : DataSet
    {
        public partial class POUsRow : DataRow, IIsa5PersistIdProvider, IDisposable
        {
            [DebuggerNonUserCode]
            public bool Is1499
            {
                get
                {
                    bool flag;
                    try
                    {
                        flag = (bool)this[this.tablePOUs.Is1499Column];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'Is1499' in table 'POUs' is DBNull.", exception);
                    }
                    return flag;
                }
                set
                {
                    this[this.tablePOUs.Is1499Column] = value;
                }
            }

            [DebuggerNonUserCode]
            public string VSCStatus
            {
                get
                {
                    string str;
                    try
                    {
                        str = (string)this[this.tablePOUs.VSCStatusColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'VSCStatus' in table 'POUs' is DBNull.", exception);
                    }
                    return str;
                }
                set
                {
                    this[this.tablePOUs.VSCStatusColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public string GroupName
            {
                get
                {
                    string str;
                    try
                    {
                        str = (string)this[this.tablePOUs.GroupNameColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'GroupName' in table 'POUs' is DBNull.", exception);
                    }
                    return str;
                }
                set
                {
                    this[this.tablePOUs.GroupNameColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public int OnlineBehavior
            {
                get
                {
                    int value;
                    try
                    {
                        value = (int)this[this.tablePOUs.OnlineBehaviorColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'OnlineBehavior' in table 'POUs' is DBNull.", exception);
                    }
                    return value;
                }
                set
                {
                    this[this.tablePOUs.OnlineBehaviorColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public bool ReadOnly
            {
                get
                {
                    bool flag;
                    try
                    {
                        flag = (bool)this[this.tablePOUs.ReadOnlyColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'ReadOnly' in table 'POUs' is DBNull.", exception);
                    }
                    return flag;
                }
                set
                {
                    this[this.tablePOUs.ReadOnlyColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public int RefPOUGroup
            {
                get
                {
                    int value;
                    try
                    {
                        value = (int)this[this.tablePOUs.RefPOUGroupColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'RefPOUGroup' in table 'POUs' is DBNull.", exception);
                    }
                    return value;
                }
                set
                {
                    this[this.tablePOUs.RefPOUGroupColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public bool IsInterrupt
            {
                get
                {
                    bool flag;
                    try
                    {
                        flag = (bool)this[this.tablePOUs.IsInterruptColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'IsInterrupt' in table 'POUs' is DBNull.", exception);
                    }
                    return flag;
                }
                set
                {
                    this[this.tablePOUs.IsInterruptColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public int RefOriginalPOU
            {
                get
                {
                    int value;
                    try
                    {
                        value = (int)this[this.tablePOUs.RefOriginalPOUColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'RefOriginalPOU' in table 'POUs' is DBNull.", exception);
                    }
                    return value;
                }
                set
                {
                    this[this.tablePOUs.RefOriginalPOUColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public ProjectStructure.ResourcesRow ResourcesRow
            {
                get
                {
                    return (ProjectStructure.ResourcesRow) base.GetParentRow(base.Table.ParentRelations["Resources_POUs_RefResource"]);
                }
                set
                {
                    base.SetParentRow(value, base.Table.ParentRelations["Resources_POUs_RefResource"]);
                }
            }

            [DebuggerNonUserCode]
            public bool IsNameNull()
            {
                return this.IsNull(this.tablePOUs.NameColumn);
            }

            [DebuggerNonUserCode]
            public void SetNameNull()
            {
                this[this.tablePOUs.NameColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsRefResourceNull()
            {
                return this.IsNull(this.tablePOUs.RefResourceColumn);
            }

            [DebuggerNonUserCode]
            public void SetRefResourceNull()
            {
                this[this.tablePOUs.RefResourceColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsRefPOUtypeNull()
            {
                return this.IsNull(this.tablePOUs.RefPOUtypeColumn);
            }

            [DebuggerNonUserCode]
            public void SetRefPOUtypeNull()
            {
                this[this.tablePOUs.RefPOUtypeColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsSingleTextLineNull()
            {
                return this.IsNull(this.tablePOUs.SingleTextLineColumn);
            }

            [DebuggerNonUserCode]
            public void SetSingleTextLineNull()
            {
                this[this.tablePOUs.SingleTextLineColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsCommentNull()
            {
                return this.IsNull(this.tablePOUs.CommentColumn);
            }

            [DebuggerNonUserCode]
            public void SetCommentNull()
            {
                this[this.tablePOUs.CommentColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsRefLanguageNull()
            {
                return this.IsNull(this.tablePOUs.RefLanguageColumn);
            }

            [DebuggerNonUserCode]
            public void SetRefLanguageNull()
            {
                this[this.tablePOUs.RefLanguageColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsRefLocalizationNull()
            {
                return this.IsNull(this.tablePOUs.RefLocalizationColumn);
            }

            [DebuggerNonUserCode]
            public void SetRefLocalizationNull()
            {
                this[this.tablePOUs.RefLocalizationColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsOrderNull()
            {
                return this.IsNull(this.tablePOUs.OrderColumn);
            }

            [DebuggerNonUserCode]
            public void SetOrderNull()
            {
                this[this.tablePOUs.OrderColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsEncryptedNull()
            {
                return this.IsNull(this.tablePOUs.EncryptedColumn);
            }

            [DebuggerNonUserCode]
            public void SetEncryptedNull()
            {
                this[this.tablePOUs.EncryptedColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsGenerateDebugInfoNull()
            {
                return this.IsNull(this.tablePOUs.GenerateDebugInfoColumn);
            }

            [DebuggerNonUserCode]
            public void SetGenerateDebugInfoNull()
            {
                this[this.tablePOUs.GenerateDebugInfoColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsPasswordNull()
            {
                return this.IsNull(this.tablePOUs.PasswordColumn);
            }

            [DebuggerNonUserCode]
            public void SetPasswordNull()
            {
                this[this.tablePOUs.PasswordColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsUseResPasswordNull()
            {
                return this.IsNull(this.tablePOUs.UseResPasswordColumn);
            }

            [DebuggerNonUserCode]
            public void SetUseResPasswordNull()
            {
                this[this.tablePOUs.UseResPasswordColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsGenerateSymbMonNull()
            {
                return this.IsNull(this.tablePOUs.GenerateSymbMonColumn);
            }

            [DebuggerNonUserCode]
            public void SetGenerateSymbMonNull()
            {
                this[this.tablePOUs.GenerateSymbMonColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsCustomFBDNull()
            {
                return this.IsNull(this.tablePOUs.CustomFBDColumn);
            }

            [DebuggerNonUserCode]
            public void SetCustomFBDNull()
            {
                this[this.tablePOUs.CustomFBDColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsIs1499Null()
            {
                return this.IsNull(this.tablePOUs.Is1499Column);
            }

            [DebuggerNonUserCode]
            public void SetIs1499Null()
            {
                this[this.tablePOUs.Is1499Column] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsVSCStatusNull()
            {
                return this.IsNull(this.tablePOUs.VSCStatusColumn);
            }

            [DebuggerNonUserCode]
            public void SetVSCStatusNull()
            {
                this[this.tablePOUs.VSCStatusColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsGroupNameNull()
            {
                return this.IsNull(this.tablePOUs.GroupNameColumn);
            }

            [DebuggerNonUserCode]
            public void SetGroupNameNull()
            {
                this[this.tablePOUs.GroupNameColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsOnlineBehaviorNull()
            {
                return this.IsNull(this.tablePOUs.OnlineBehaviorColumn);
            }

            [DebuggerNonUserCode]
            public void SetOnlineBehaviorNull()
            {
                this[this.tablePOUs.OnlineBehaviorColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsReadOnlyNull()
            {
                return this.IsNull(this.tablePOUs.ReadOnlyColumn);
            }

            [DebuggerNonUserCode]
            public void SetReadOnlyNull()
            {
                this[this.tablePOUs.ReadOnlyColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsRefPOUGroupNull()
            {
                return this.IsNull(this.tablePOUs.RefPOUGroupColumn);
            }

            [DebuggerNonUserCode]
            public void SetRefPOUGroupNull()
            {
                this[this.tablePOUs.RefPOUGroupColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsIsInterruptNull()
            {
                return this.IsNull(this.tablePOUs.IsInterruptColumn);
            }

            [DebuggerNonUserCode]
            public void SetIsInterruptNull()
            {
                this[this.tablePOUs.IsInterruptColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsRefOriginalPOUNull()
            {
                return this.IsNull(this.tablePOUs.RefOriginalPOUColumn);
            }

            [DebuggerNonUserCode]
            public void SetRefOriginalPOUNull()
            {
                this[this.tablePOUs.RefOriginalPOUColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public ProjectStructure.Instance_of_InterruptRow[] GetInstance_of_InterruptRows()
            {
                if (base.Table.ChildRelations["FK_POUs_Instance of Interrupt"] != null)
                {
                    return (ProjectStructure.Instance_of_InterruptRow[]) base.GetChildRows(base.Table.ChildRelations["FK_POUs_Instance of Interrupt"]);
                }
                return new ProjectStructure.Instance_of_InterruptRow[0];
            }

            [DebuggerNonUserCode]
            public ProjectStructure.Function_blocksRow[] GetFunction_blocksRows()
            {
                if (base.Table.ChildRelations["POUs_FunctionBlocks_RefPOUs"] != null)
                {
                    return (ProjectStructure.Function_blocksRow[]) base.GetChildRows(base.Table.ChildRelations["POUs_FunctionBlocks_RefPOUs"]);
                }
                return new ProjectStructure.Function_blocksRow[0];
            }

            [DebuggerNonUserCode]
            public ProjectStructure.FunctionsRow[] GetFunctionsRows()
            {
                if (base.Table.ChildRelations["POUs_Functions_RefPOUs"] != null)
                {
                    return (ProjectStructure.FunctionsRow[]) base.GetChildRows(base.Table.ChildRelations["POUs_Functions_RefPOUs"]);
                }
                return new ProjectStructure.FunctionsRow[0];
            }

            [DebuggerNonUserCode]
            public ProjectStructure.ProgramsRow[] GetProgramsRows()
            {
                if (base.Table.ChildRelations["POUs_Programs_RefPOUs"] != null)
                {
                    return (ProjectStructure.ProgramsRow[]) base.GetChildRows(base.Table.ChildRelations["POUs_Programs_RefPOUs"]);
                }
                return new ProjectStructure.ProgramsRow[0];
            }

            [DebuggerNonUserCode]
            public ProjectStructure.TargetPOUListRow[] GetTargetPOUListRows()
            {
                if (base.Table.ChildRelations["POUs_TargetPOUList_RefPOUs"] != null)
                {
                    return (ProjectStructure.TargetPOUListRow[]) base.GetChildRows(base.Table.ChildRelations["POUs_TargetPOUList_RefPOUs"]);
                }
                return new ProjectStructure.TargetPOUListRow[0];
            }

            [DebuggerNonUserCode]
            public ProjectStructure.Functions_and_FB_ParametersRow[] GetFunctions_and_FB_ParametersRows()
            {
                if (base.Table.ChildRelations["POUs_FunctionsAndFBParameters_RefPOUs"] != null)
                {
                    return (ProjectStructure.Functions_and_FB_ParametersRow[]) base.GetChildRows(base.Table.ChildRelations["POUs_FunctionsAndFBParameters_RefPOUs"]);
                }
                return new ProjectStructure.Functions_and_FB_ParametersRow[0];
            }

            [DebuggerNonUserCode]
            public ProjectStructure.TargetStdPOUsRow[] GetTargetStdPOUsRows()
            {
                if (base.Table.ChildRelations["POUs_TargetStdPOUs"] != null)
                {
                    return (ProjectStructure.TargetStdPOUsRow[]) base.GetChildRows(base.Table.ChildRelations["POUs_TargetStdPOUs"]);
                }
                return new ProjectStructure.TargetStdPOUsRow[0];
            }

            public AcfPersistId PersistId
            {
                get
                {
                    return (this._persistId ?? this.InitializePersistdId());
                }
            }

            public void UpdatePersistId()
            {
                if (this._persistId != null)
                {
                    this._persistId.RefId = this.RefPOUs;
                }
            }

            private Isa5RowPersistId InitializePersistdId()
            {
                return (this._persistId = new Isa5PouPersistId(this.RefPOUs));
            }

            public Guid GUID
            {
                get
                {
                    Guid guid;
                    try
                    {
                        guid = (Guid) this[this.GUIDColumnName];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'GUID' in table 'Configurations' is DBNull.", exception);
                    }
                    return guid;
                }
                set
                {
                    this[this.GUIDColumnName] = value;
                }
            }

            public bool IsGUIDNull()
            {
                return this.IsNull(this.GUIDColumnName);
            }

            internal void SetInitialValues()
            {
                base["RefLocalization"] = 4;
                base["RefLanguage"] = 2;
                base["Order"] = 1;
                base["Encrypted"] = false;
                base["GenerateDebugInfo"] = false;
                base["UseResPassword"] = false;
                if (base.Table.Columns.Contains("RefPouGroup"))
                {
                    base["RefPouGroup"] = false;
                }
                base["GenerateSymbMon"] = true;
                base["Is1499"] = false;
                base["VSCStatus"] = "N";
                base["OnlineBehavior"] = 3;
            }

            private Isa5Program CreateIec61499Program()
            {
                ProjectStructure.ProgramsRow[] programsRows = this.GetProgramsRows();
                if ((programsRows == null) || (programsRows.Length != 1))
                {
                    throw new InvalidOperationException("Creating program: " + this.Name);
                }
                Isa5Program program = new ZalveLia.ObviFen.Control.Iec61499.Isa5Iec61499Program();
                program.SetProgramRow(this, programsRows[0]);
                return program;
            }

            private Isa5Program CreateProgram()
            {
                ProjectStructure.ProgramsRow[] programsRows = this.GetProgramsRows();
                if ((programsRows == null) || (programsRows.Length != 1))
                {
                    throw new InvalidOperationException("Creating program: " + this.Name);
                }
                Isa5Program program = new Isa5Program();
                program.SetProgramRow(this, programsRows[0]);
                return program;
            }

            private Isa5Function CreateFunction()
            {
                ProjectStructure.FunctionsRow[] functionsRows = this.GetFunctionsRows();
                if ((functionsRows == null) || (functionsRows.Length != 1))
                {
                    throw new InvalidOperationException("Creating function: " + this.Name);
                }
                Isa5Function function = new Isa5Function();
                function.SetFunctionRow(this, functionsRows[0]);
                return function;
            }

            private Isa5FunctionBlock CreateFunctionBlock()
            {
                ProjectStructure.Function_blocksRow[] function_blocksRows = this.GetFunction_blocksRows();
                if ((function_blocksRows == null) || (function_blocksRows.Length != 1))
                {
                    throw new InvalidOperationException("Creating function block: " + this.Name);
                }
                Isa5FunctionBlock block = new Isa5FunctionBlock();
                block.SetFunctionBockRow(this, function_blocksRows[0]);
                return block;
            }

            private Isa5Pou CreateWrapper()
            {
                switch (this.RefPOUtype)
                {
                    case 1:
                        if (this.Is1499 == true)
                        {
                            return this.CreateIec61499Program();
                        }
                        return this.CreateProgram();

                    case 2:
                    case 4:
                        break;

                    case 3:
                        return this.CreateFunctionBlock();

                    default:
                        throw new InvalidOperationException("Creating POU wrapper: " + this.Name + " of type " + base.GetType());
                }
                return this.CreateFunction();
            }

            internal bool IsWrapperInitialized()
            {
                return (this._wrapper != null);
            }

            private Isa5Pou InitializeWrapper()
            {
                if (!base.Table.Columns.Contains(this.GUIDColumnName))
                {
                    DataColumn column = new DataColumn(this.GUIDColumnName, typeof(Guid)) {
                        AllowDBNull = true,
                        DefaultValue = DBNull.Value
                    };
                    base.Table.Columns.Add(column);
                }
                this._wrapper = this.CreateWrapper();
                return this._wrapper;
            }

            internal void ResetWrapper()
            {
                this._wrapper = null;
            }

            internal Isa5Pou GetWrapper()
            {
                return (this._wrapper ?? this.InitializeWrapper());
            }

            internal Isa5Pou InitializeIec61499ProgramWrapper(ProjectStructure.ProgramsRow programRow)
            {
                Isa5Program program = new ZalveLia.ObviFen.Control.Iec61499.Isa5Iec61499Program();
                program.SetProgramRow(this, programRow);
                return (this._wrapper = program);
            }

            internal Isa5Pou InitializeProgramWrapper(ProjectStructure.ProgramsRow programRow)
            {
                Isa5Program program = new Isa5Program();
                program.SetProgramRow(this, programRow);
                return (this._wrapper = program);
            }

            internal Isa5Function InitializeFunctionWrapper(ProjectStructure.FunctionsRow functionRow)
            {
                Isa5Function function = new Isa5Function();
                function.SetFunctionRow(this, functionRow);
                this._wrapper = function;
                return function;
            }

            internal Isa5Pou InitializeFunctionBlockWrapper(ProjectStructure.Function_blocksRow functionBlockRow)
            {
                Isa5FunctionBlock block = new Isa5FunctionBlock();
                block.SetFunctionBockRow(this, functionBlockRow);
                return (this._wrapper = block);
            }

            internal DataRow GetOwner()
            {
                if (this.ResourcesRow != null)
                {
                    switch (this.RefPOUtype)
                    {
                        case 3:
                            {
                                ProjectStructure.Function_blocksRow row = (from r in this.GetFunction_blocksRows()
                                    select r).First<ProjectStructure.Function_blocksRow>();
                                if (row.Function_blocksRowParent != null)
                                {
                                    return row.Function_blocksRowParent.POUsRow;
                                }
                                break;
                            }
                        case 1:
                            {
                                ProjectStructure.ProgramsRow programRow = (from p in this.GetProgramsRows()
                                    select p).First<ProjectStructure.ProgramsRow>();
                                if (programRow.ProgramsRowParent != null)
                                {
                                    return programRow.ProgramsRowParent.POUsRow;
                                }
                                break;
                            }
                    }
                    return this.ResourcesRow;
                }
                ProjectStructure dataSet = (ProjectStructure) base.Table.DataSet;
                EnumerableRowCollection<ProjectStructure.TargetPOUListRow> source = (from row in dataSet.TargetPOUList
                    where row.RowState != DataRowState.Deleted && row.POUsRow == this
                    select row);
                if (source.Any<ProjectStructure.TargetPOUListRow>())
                {
                    return source.First<ProjectStructure.TargetPOUListRow>().TargetRow;
                }
                EnumerableRowCollection<ProjectStructure.ProjectRow> projectRows = from row in dataSet.Project
                    where row.RowState != DataRowState.Deleted
                    select row;
                return projectRows.FirstOrDefault<ProjectStructure.ProjectRow>();
            }

            public DataRow GetProgramFunctionFunctionBlockRow()
            {
                switch (this.RefPOUtype)
                {
                    case 1:
                        return (from p in this.GetProgramsRows()
                            select p).Single<ProjectStructure.ProgramsRow>();

                    case 2:
                        return (from f in this.GetFunctionsRows()
                            select f).Single<ProjectStructure.FunctionsRow>();

                    case 3:
                        return (from b in this.GetFunction_blocksRows()
                            select b).Single<ProjectStructure.Function_blocksRow>();
                }
                return null;
            }

            public void Dispose()
            {
                if (this._persistId != null)
                {
                    this._persistId.Dispose();
                }
                Isa5Element.DisposePart(this._wrapper);
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class SymbolsRow : DataRow, IIsa5PersistIdProvider, IIsa5LibraryReferentRow, IDisposable
        {
            private ProjectStructure.SymbolsDataTable tableSymbols;
            private Isa5Symbol _wrapper;
            private Isa5RowPersistId _persistId;

            [DebuggerNonUserCode]
            internal SymbolsRow(DataRowBuilder rb) : base(rb)
            {
                this.tableSymbols = (ProjectStructure.SymbolsDataTable) base.Table;
            }

            [DebuggerNonUserCode]
            public Guid s_GUID
            {
                get
                {
                    Guid guid;
                    try
                    {
                        guid = (Guid) this[this.tableSymbols.s_GUIDColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 's_GUID' in table 'Symbols' is DBNull.", exception);
                    }
                    return guid;
                }
                set
                {
                    this[this.tableSymbols.s_GUIDColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public int RefSymbols
            {
                get
                {
                    return (int) this[this.tableSymbols.RefSymbolsColumn];
                }
                set
                {
                    this[this.tableSymbols.RefSymbolsColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public string Name
            {
                get
                {
                    string str;
                    try
                    {
                        str = (string) this[this.tableSymbols.NameColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'Name' in table 'Symbols' is DBNull.", exception);
                    }
                    return str;
                }
                set
                {
                    this[this.tableSymbols.NameColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public int RefVarInstance
            {
                get
                {
                    int value;
                    try
                    {
                        value = (int) this[this.tableSymbols.RefVarInstanceColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'RefVarInstance' in table 'Symbols' is DBNull.", exception);
                    }
                    return value;
                }
                set
                {
                    this[this.tableSymbols.RefVarInstanceColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public int RefResourcePOU
            {
                get
                {
                    int value;
                    try
                    {
                        value = (int) this[this.tableSymbols.RefResourcePOUColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'RefResourcePOU' in table 'Symbols' is DBNull.", exception);
                    }
                    return value;
                }
                set
                {
                    this[this.tableSymbols.RefResourcePOUColumn] = value;
                }
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class TargetPOUListRow : DataRow
        {
            private ProjectStructure.TargetPOUListDataTable tableTargetPOUList;

            [DebuggerNonUserCode]
            internal TargetPOUListRow(DataRowBuilder rb) : base(rb)
            {
                this.tableTargetPOUList = (ProjectStructure.TargetPOUListDataTable) base.Table;
            }

            [DebuggerNonUserCode]
            public int RefTarget
            {
                get
                {
                    int value;
                    try
                    {
                        value = (int) this[this.tableTargetPOUList.RefTargetColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'RefTarget' in table 'TargetPOUList' is DBNull.", exception);
                    }
                    return value;
                }
                set
                {
                    this[this.tableTargetPOUList.RefTargetColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public int RefPOU
            {
                get
                {
                    int value;
                    try
                    {
                        value = (int) this[this.tableTargetPOUList.RefPOUColumn];
                    }
                    catch (InvalidCastException exception)
                    {
                        throw new StrongTypingException("The value for column 'RefPOU' in table 'TargetPOUList' is DBNull.", exception);
                    }
                    return value;
                }
                set
                {
                    this[this.tableTargetPOUList.RefPOUColumn] = value;
                }
            }

            [DebuggerNonUserCode]
            public ProjectStructure.TargetRow TargetRow
            {
                get
                {
                    return (ProjectStructure.TargetRow) base.GetParentRow(base.Table.ParentRelations["Target_TargetPOUList_RefTarget"]);
                }
                set
                {
                    base.SetParentRow(value, base.Table.ParentRelations["Target_TargetPOUList_RefTarget"]);
                }
            }

            [DebuggerNonUserCode]
            public ProjectStructure.POUsRow POUsRow
            {
                get
                {
                    return (ProjectStructure.POUsRow) base.GetParentRow(base.Table.ParentRelations["POUs_TargetPOUList_RefPOUs"]);
                }
                set
                {
                    base.SetParentRow(value, base.Table.ParentRelations["POUs_TargetPOUList_RefPOUs"]);
                }
            }

            [DebuggerNonUserCode]
            public bool IsRefTargetNull()
            {
                return this.IsNull(this.tableTargetPOUList.RefTargetColumn);
            }

            [DebuggerNonUserCode]
            public void SetRefTargetNull()
            {
                this[this.tableTargetPOUList.RefTargetColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsRefPOUNull()
            {
                return this.IsNull(this.tableTargetPOUList.RefPOUColumn);
            }

            [DebuggerNonUserCode]
            public void SetRefPOUNull()
            {
                this[this.tableTargetPOUList.RefPOUColumn] = Convert.DBNull;
            }
        }
    }
}
