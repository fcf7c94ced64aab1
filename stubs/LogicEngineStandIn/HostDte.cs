// Stands in for the development environment's automation object (DTE), which the IDE shell hands
// its packages: the command table, whose Raise runs a command of the logic engine's package
// (LogicEngine), the save command (File.SaveAll: the open project is saved), the shell's service
// provider (the shell's global services) and its Solution, which give the open solution (HostSolution), the debugger (never
// debugging: the host runs no debug session), the build events (never raised: the host builds
// nothing through the shell), the command events of a shell command (one source for each command, on
// which a package hooks its before- and after-execute handlers) and the Tools/Options pages' properties (Properties(category, page): those
// of the page that a loaded package registered, from its automation object). The other members the
// interfaces force are not called by the project's code and throw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace LogicEngineStandIn
{
    /// <summary>The shell's automation object, as the project's code reaches it through the global service provider.</summary>
    public sealed class HostDte : DTE2, Microsoft.VisualStudio.OLE.Interop.IServiceProvider

    {
        private readonly HostCommands commands_ = new HostCommands();
        private readonly HostDebugger debugger_ = new HostDebugger();
        private readonly HostEvents events_ = new HostEvents();

        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            if (guidService != typeof(ZalveLia.Acf.Core.Authoring.IAcfSolution).GUID)
                return HostShell.Instance.QueryService(ref guidService, ref riid, out ppvObject);
            return HostShell.Query(HostShell.Instance.Solution, out ppvObject);
        }

        private void ExecuteCommand(string name)
        {
            // The shell's File.SaveAll: the open project is written where it was opened from.
            if (name == "File.SaveAll" && HostShell.Instance.Solution.Project != null)
                HostShell.Instance.Solution.Project.Save();
        }

        /// <summary>
        /// A Tools/Options page's properties: the shell finds the loaded package that registered the page
        /// for that category and page and asks it for the page's automation object.
        /// </summary>
        private static EnvDTE.Properties Properties(string category, string page)
        {
            foreach (Package package in HostShell.Instance.Packages)
                foreach (ProvideOptionPageAttribute registration in package.GetType().GetCustomAttributes(typeof(ProvideOptionPageAttribute), true))
                {
                    object automation;
                    if (string.Equals(registration.CategoryName, category, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(registration.PageName, page, StringComparison.OrdinalIgnoreCase)
                        && ((IVsPackage)package).GetAutomationObject(category + "." + page, out automation) == 0 && automation != null)
                        return new PageProperties(automation);
                }
            throw new ArgumentException("no options page is registered for " + category + ", " + page);
        }

        void EnvDTE80.DTE2.Quit() { throw new NotImplementedException(); }
        System.Object EnvDTE80.DTE2.GetObject(System.String Name) { throw new NotImplementedException(); }
        EnvDTE.Window EnvDTE80.DTE2.OpenFile(System.String ViewKind, System.String FileName) { throw new NotImplementedException(); }
        void DTE2.ExecuteCommand(String CommandName, String CommandArgs) { ExecuteCommand(CommandName); }
        EnvDTE.wizardResult EnvDTE80.DTE2.LaunchWizard(System.String VSZFile, ref System.Object[] ContextParams) { throw new NotImplementedException(); }
        System.String EnvDTE80.DTE2.SatelliteDllPath(System.String Path, System.String Name) { throw new NotImplementedException(); }
        System.UInt32 EnvDTE80.DTE2.GetThemeColor(EnvDTE80.vsThemeColors Element) { throw new NotImplementedException(); }
        System.String EnvDTE80.DTE2.Name { get { throw new NotImplementedException(); } }
        System.String EnvDTE80.DTE2.FileName { get { throw new NotImplementedException(); } }
        System.String EnvDTE80.DTE2.Version { get { throw new NotImplementedException(); } }
        System.Object EnvDTE80.DTE2.CommandBars { get { throw new NotImplementedException(); } }
        EnvDTE.Windows EnvDTE80.DTE2.Windows { get { throw new NotImplementedException(); } }
        EnvDTE.Events EnvDTE80.DTE2.Events { get { return events_; } }
        EnvDTE.AddIns EnvDTE80.DTE2.AddIns { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE80.DTE2.MainWindow { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE80.DTE2.ActiveWindow { get { throw new NotImplementedException(); } }
        EnvDTE.vsDisplay EnvDTE80.DTE2.DisplayMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Solution EnvDTE80.DTE2.Solution { get { return HostShell.Instance.Solution; } }
        Commands DTE2.Commands { get { return commands_; } }
        EnvDTE.Properties EnvDTE80.DTE2.get_Properties(System.String Category, System.String Page) { return Properties(Category, Page); }
        EnvDTE.SelectedItems EnvDTE80.DTE2.SelectedItems { get { throw new NotImplementedException(); } }
        System.String EnvDTE80.DTE2.CommandLineArguments { get { throw new NotImplementedException(); } }
        System.Boolean EnvDTE80.DTE2.get_IsOpenFile(System.String ViewKind, System.String FileName) { throw new NotImplementedException(); }
        EnvDTE.DTE EnvDTE80.DTE2.DTE { get { throw new NotImplementedException(); } }
        System.Int32 EnvDTE80.DTE2.LocaleID { get { throw new NotImplementedException(); } }
        EnvDTE.WindowConfigurations EnvDTE80.DTE2.WindowConfigurations { get { throw new NotImplementedException(); } }
        EnvDTE.Documents EnvDTE80.DTE2.Documents { get { throw new NotImplementedException(); } }
        EnvDTE.Document EnvDTE80.DTE2.ActiveDocument { get { throw new NotImplementedException(); } }
        EnvDTE.Globals EnvDTE80.DTE2.Globals { get { throw new NotImplementedException(); } }
        EnvDTE.StatusBar EnvDTE80.DTE2.StatusBar { get { throw new NotImplementedException(); } }
        System.String EnvDTE80.DTE2.FullName { get { throw new NotImplementedException(); } }
        System.Boolean EnvDTE80.DTE2.UserControl { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.ObjectExtenders EnvDTE80.DTE2.ObjectExtenders { get { throw new NotImplementedException(); } }
        EnvDTE.Find EnvDTE80.DTE2.Find { get { throw new NotImplementedException(); } }
        EnvDTE.vsIDEMode EnvDTE80.DTE2.Mode { get { throw new NotImplementedException(); } }
        EnvDTE.ItemOperations EnvDTE80.DTE2.ItemOperations { get { throw new NotImplementedException(); } }
        EnvDTE.UndoContext EnvDTE80.DTE2.UndoContext { get { throw new NotImplementedException(); } }
        EnvDTE.Macros EnvDTE80.DTE2.Macros { get { throw new NotImplementedException(); } }
        System.Object EnvDTE80.DTE2.ActiveSolutionProjects { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE80.DTE2.MacrosIDE { get { throw new NotImplementedException(); } }
        System.String EnvDTE80.DTE2.RegistryRoot { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE80.DTE2.Application { get { throw new NotImplementedException(); } }
        EnvDTE.ContextAttributes EnvDTE80.DTE2.ContextAttributes { get { throw new NotImplementedException(); } }
        EnvDTE.SourceControl EnvDTE80.DTE2.SourceControl { get { throw new NotImplementedException(); } }
        System.Boolean EnvDTE80.DTE2.SuppressUI { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Debugger EnvDTE80.DTE2.Debugger { get { return debugger_; } }
        System.String EnvDTE80.DTE2.Edition { get { throw new NotImplementedException(); } }
        EnvDTE80.ToolWindows EnvDTE80.DTE2.ToolWindows { get { throw new NotImplementedException(); } }
        void EnvDTE.DTE.Quit() { throw new NotImplementedException(); }
        System.Object EnvDTE.DTE.GetObject(System.String Name) { throw new NotImplementedException(); }
        EnvDTE.Window EnvDTE.DTE.OpenFile(System.String ViewKind, System.String FileName) { throw new NotImplementedException(); }
        void DTE.ExecuteCommand(String CommandName, String CommandArgs) { ExecuteCommand(CommandName); }
        EnvDTE.wizardResult EnvDTE.DTE.LaunchWizard(System.String VSZFile, ref System.Object[] ContextParams) { throw new NotImplementedException(); }
        System.String EnvDTE.DTE.SatelliteDllPath(System.String Path, System.String Name) { throw new NotImplementedException(); }
        System.String EnvDTE.DTE.Name { get { throw new NotImplementedException(); } }
        System.String EnvDTE.DTE.FileName { get { throw new NotImplementedException(); } }
        System.String EnvDTE.DTE.Version { get { throw new NotImplementedException(); } }
        System.Object EnvDTE.DTE.CommandBars { get { throw new NotImplementedException(); } }
        EnvDTE.Windows EnvDTE.DTE.Windows { get { throw new NotImplementedException(); } }
        EnvDTE.Events EnvDTE.DTE.Events { get { return events_; } }
        EnvDTE.AddIns EnvDTE.DTE.AddIns { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE.DTE.MainWindow { get { throw new NotImplementedException(); } }
        // The host shows no window, so none is active.
        EnvDTE.Window EnvDTE.DTE.ActiveWindow { get { return null; } }
        EnvDTE.vsDisplay EnvDTE.DTE.DisplayMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Solution EnvDTE.DTE.Solution { get { return HostShell.Instance.Solution; } }
        Commands DTE.Commands { get { return commands_; } }
        EnvDTE.Properties EnvDTE.DTE.get_Properties(System.String Category, System.String Page) { return Properties(Category, Page); }
        EnvDTE.SelectedItems EnvDTE.DTE.SelectedItems { get { throw new NotImplementedException(); } }
        System.String EnvDTE.DTE.CommandLineArguments { get { throw new NotImplementedException(); } }
        System.Boolean EnvDTE.DTE.get_IsOpenFile(System.String ViewKind, System.String FileName) { throw new NotImplementedException(); }
        EnvDTE.DTE EnvDTE.DTE.DTE { get { throw new NotImplementedException(); } }
        System.Int32 EnvDTE.DTE.LocaleID { get { throw new NotImplementedException(); } }
        EnvDTE.WindowConfigurations EnvDTE.DTE.WindowConfigurations { get { throw new NotImplementedException(); } }
        EnvDTE.Documents EnvDTE.DTE.Documents { get { throw new NotImplementedException(); } }
        EnvDTE.Document EnvDTE.DTE.ActiveDocument { get { throw new NotImplementedException(); } }
        EnvDTE.Globals EnvDTE.DTE.Globals { get { throw new NotImplementedException(); } }
        EnvDTE.StatusBar EnvDTE.DTE.StatusBar { get { throw new NotImplementedException(); } }
        System.String EnvDTE.DTE.FullName { get { throw new NotImplementedException(); } }
        System.Boolean EnvDTE.DTE.UserControl { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.ObjectExtenders EnvDTE.DTE.ObjectExtenders { get { throw new NotImplementedException(); } }
        EnvDTE.Find EnvDTE.DTE.Find { get { throw new NotImplementedException(); } }
        EnvDTE.vsIDEMode EnvDTE.DTE.Mode { get { throw new NotImplementedException(); } }
        EnvDTE.ItemOperations EnvDTE.DTE.ItemOperations { get { throw new NotImplementedException(); } }
        EnvDTE.UndoContext EnvDTE.DTE.UndoContext { get { throw new NotImplementedException(); } }
        EnvDTE.Macros EnvDTE.DTE.Macros { get { throw new NotImplementedException(); } }
        System.Object EnvDTE.DTE.ActiveSolutionProjects { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.DTE.MacrosIDE { get { throw new NotImplementedException(); } }
        System.String EnvDTE.DTE.RegistryRoot { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.DTE.Application { get { throw new NotImplementedException(); } }
        EnvDTE.ContextAttributes EnvDTE.DTE.ContextAttributes { get { throw new NotImplementedException(); } }
        EnvDTE.SourceControl EnvDTE.DTE.SourceControl { get { throw new NotImplementedException(); } }
        System.Boolean EnvDTE.DTE.SuppressUI { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Debugger EnvDTE.DTE.Debugger { get { return debugger_; } }
        System.String EnvDTE.DTE.Edition { get { throw new NotImplementedException(); } }

        /// <summary>An options page's properties: those of its automation object, by name or by position (from 1).</summary>
        private sealed class PageProperties : EnvDTE.Properties
        {
            private readonly List<Property> properties_ = new List<Property>();

            public PageProperties(object automation)
            {
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(automation))
                    properties_.Add(new PageProperty(this, automation, descriptor));
            }

            public Property Item(object index)
            {
                Property property = index is int position ? properties_[position - 1] : properties_.Find(p => p.Name == (string)index);
                if (property == null)
                    throw new ArgumentException("no property " + index);
                return property;
            }

            public int Count { get { return properties_.Count; } }
            public IEnumerator GetEnumerator() { return properties_.GetEnumerator(); }
            public object Application { get { throw new NotImplementedException(); } }
            public object Parent { get { throw new NotImplementedException(); } }
            public DTE DTE { get { throw new NotImplementedException(); } }
        }

        private sealed class PageProperty : Property
        {
            private readonly PageProperties collection_;
            private readonly object automation_;
            private readonly PropertyDescriptor descriptor_;

            public PageProperty(PageProperties collection, object automation, PropertyDescriptor descriptor)
            {
                collection_ = collection;
                automation_ = automation;
                descriptor_ = descriptor;
            }

            public string Name { get { return descriptor_.Name; } }
            public object Value { get { return descriptor_.GetValue(automation_); } set { descriptor_.SetValue(automation_, value); } }
            public void let_Value(object lppvReturn) { Value = lppvReturn; }
            public Properties Collection { get { return collection_; } }
            public Properties Parent { get { return collection_; } }
            public object get_IndexedValue(object Index1, object Index2, object Index3, object Index4) { throw new NotImplementedException(); }
            public void set_IndexedValue(object Index1, object Index2, object Index3, object Index4, object Val) { throw new NotImplementedException(); }
            public short NumIndices { get { return 0; } }
            public object Application { get { throw new NotImplementedException(); } }
            public object Object { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
            public DTE DTE { get { throw new NotImplementedException(); } }
        }

        /// <summary>The shell's debugger: in design mode, as the host starts no debug session.</summary>
        private sealed class HostDebugger : Debugger
        {
            public dbgDebugMode CurrentMode { get { return dbgDebugMode.dbgDesignMode; } }
            public Expression GetExpression(string ExpressionText, bool UseAutoExpandRules, int Timeout) { throw new NotImplementedException(); }
            public void DetachAll() { throw new NotImplementedException(); }
            public void StepInto(bool WaitForBreakOrEnd) { throw new NotImplementedException(); }
            public void StepOver(bool WaitForBreakOrEnd) { throw new NotImplementedException(); }
            public void StepOut(bool WaitForBreakOrEnd) { throw new NotImplementedException(); }
            public void Go(bool WaitForBreakOrEnd) { throw new NotImplementedException(); }
            public void Break(bool WaitForBreakMode) { throw new NotImplementedException(); }
            public void Stop(bool WaitForDesignMode) { throw new NotImplementedException(); }
            public void SetNextStatement() { throw new NotImplementedException(); }
            public void RunToCursor(bool WaitForBreakOrEnd) { throw new NotImplementedException(); }
            public void ExecuteStatement(string Statement, int Timeout, bool TreatAsExpression) { throw new NotImplementedException(); }
            public void TerminateAll() { throw new NotImplementedException(); }
            public Breakpoints Breakpoints { get { throw new NotImplementedException(); } }
            public Languages Languages { get { throw new NotImplementedException(); } }
            public Process CurrentProcess { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
            public Program CurrentProgram { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
            public Thread CurrentThread { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
            public StackFrame CurrentStackFrame { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
            public bool HexDisplayMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
            public bool HexInputMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
            public dbgEventReason LastBreakReason { get { throw new NotImplementedException(); } }
            public Breakpoint BreakpointLastHit { get { throw new NotImplementedException(); } }
            public Breakpoints AllBreakpointsLastHit { get { throw new NotImplementedException(); } }
            public Processes DebuggedProcesses { get { throw new NotImplementedException(); } }
            public Processes LocalProcesses { get { throw new NotImplementedException(); } }
            public DTE DTE { get { throw new NotImplementedException(); } }
            public DTE Parent { get { throw new NotImplementedException(); } }
        }

        /// <summary>The shell's events: the build events, which the host never raises, as it builds nothing through the shell, and the command events.</summary>
        private sealed class HostEvents : Events
        {
            private readonly HostBuildEvents build_ = new HostBuildEvents();
            private readonly Dictionary<string, HostCommandEvents> commands_ = new Dictionary<string, HostCommandEvents>();

            public BuildEvents BuildEvents { get { return build_; } }
            public CommandBarEvents get_CommandBarEvents(object CommandBarControl) { throw new NotImplementedException(); }
            // The events of one command: the same source each time that command is asked for.
            public CommandEvents get_CommandEvents(string Guid, int ID)
            {
                string key = new Guid(Guid).ToString("B") + ":" + ID;
                HostCommandEvents events;
                if (!commands_.TryGetValue(key, out events))
                    commands_[key] = events = new HostCommandEvents();
                return events;
            }
            public SelectionEvents SelectionEvents { get { throw new NotImplementedException(); } }
            public SolutionEvents SolutionEvents { get { throw new NotImplementedException(); } }
            public WindowEvents get_WindowEvents(Window WindowFilter) { throw new NotImplementedException(); }
            public OutputWindowEvents get_OutputWindowEvents(string Pane) { throw new NotImplementedException(); }
            public FindEvents FindEvents { get { throw new NotImplementedException(); } }
            public TaskListEvents get_TaskListEvents(string Filter) { throw new NotImplementedException(); }
            public DTEEvents DTEEvents { get { throw new NotImplementedException(); } }
            public DocumentEvents get_DocumentEvents(Document Document) { throw new NotImplementedException(); }
            public ProjectItemsEvents SolutionItemsEvents { get { throw new NotImplementedException(); } }
            public ProjectItemsEvents MiscFilesEvents { get { throw new NotImplementedException(); } }
            public DebuggerEvents DebuggerEvents { get { throw new NotImplementedException(); } }
            public TextEditorEvents get_TextEditorEvents(TextDocument TextDocumentFilter) { throw new NotImplementedException(); }
            public object GetObject(string Name) { throw new NotImplementedException(); }
        }

        private sealed class HostBuildEvents : BuildEvents
        {
            public event _dispBuildEvents_OnBuildBeginEventHandler OnBuildBegin;
            public event _dispBuildEvents_OnBuildDoneEventHandler OnBuildDone;
            public event _dispBuildEvents_OnBuildProjConfigBeginEventHandler OnBuildProjConfigBegin;
            public event _dispBuildEvents_OnBuildProjConfigDoneEventHandler OnBuildProjConfigDone;
        }

        private sealed class HostCommandEvents : CommandEvents
        {
            public event _dispCommandEvents_BeforeExecuteEventHandler BeforeExecute;
            public event _dispCommandEvents_AfterExecuteEventHandler AfterExecute;
        }
    }
}
