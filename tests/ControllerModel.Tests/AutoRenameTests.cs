using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LogicEngineStandIn;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.Framework.AutoRenamePackage;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.JALRITO.CrossReference;
using ZalveLia.Workbench.Galvara.Mlge;
using ZalveLia.Workbench.Mlge.Aam;
using ZalveLia.Workbench.Mlge.Aam.Setting;
using ZalveLia.Workbench.Mlge.Core;
using Workbench.Tests;

namespace ControllerModel.Tests
{
    /// <summary>
    /// The shell's open editors, which the document window manager reaches: the running document
    /// table (its documents named by their tree nodes in the solution) holding each program's
    /// editor pane, whose logic document keeps the command history (422's); and the user, who
    /// closes each message box.
    /// </summary>
    internal sealed class OpenEditors : IVsRunningDocumentTable, IEnumRunningDocuments, IDisposable
    {
        public readonly Dictionary<IAcfPou, WbLanguageContainerDocument> Documents = new Dictionary<IAcfPou, WbLanguageContainerDocument>();
        private readonly List<IAcfPou> _pous = new List<IAcfPou>();
        private readonly Timer _user = new Timer { Interval = 100 };
        private readonly HashSet<Form> _boxes = new HashSet<Form>();
        private uint _next;

        public OpenEditors(params IAcfPou[] pous)
        {
            foreach (IAcfPou pou in pous) { _pous.Add(pou); Documents[pou] = new Editor(); }
            var solution = new Fake(typeof(IAcfSolution)).On("FindTreeNode", e => new Fake(typeof(IAcfTreeNode)).Set("UniqueId", ((IAcfPou)e[0]).Name).As<IAcfTreeNode>());
            HostShell.Instance.OtherServices = g => g == typeof(SVsRunningDocumentTable).GUID ? this : g == typeof(IAcfSolution).GUID ? solution.As<IAcfSolution>() : null;
            _user.Tick += (sender, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().ToList()) { _boxes.Add(box); box.DialogResult = DialogResult.OK; } };
            _user.Start();
        }

        public int MessageBoxes { get { return _boxes.Count; } }

        public void Dispose() { _user.Dispose(); HostShell.Instance.OtherServices = null; }

        public int GetRunningDocumentsEnum(out IEnumRunningDocuments ppenum) { ppenum = this; return 0; }
        public int Reset() { _next = 0; return 0; }
        public int Next(uint celt, uint[] rgelt, out uint pceltFetched)
        {
            pceltFetched = _next < _pous.Count ? 1u : 0u;
            if (pceltFetched == 1) rgelt[0] = ++_next;
            return pceltFetched == 1 ? 0 : 1;
        }

        public int GetDocumentInfo(uint docCookie, out uint pgrfRDTFlags, out uint pdwReadLocks, out uint pdwEditLocks, out string pbstrMkDocument, out IVsHierarchy ppHier, out uint pitemid, out IntPtr ppunkDocData)
        {
            IAcfPou pou = _pous[(int)docCookie - 1];
            pgrfRDTFlags = pdwReadLocks = pdwEditLocks = pitemid = 0;
            ppHier = null;
            pbstrMkDocument = pou.Name;
            ppunkDocData = Marshal.GetIUnknownForObject(new Pane(pou, Documents[pou]));
            return 0;
        }

        public int Skip(uint celt) { throw new NotImplementedException(); }
        public int Clone(out IEnumRunningDocuments ppenum) { throw new NotImplementedException(); }
        public int RegisterAndLockDocument(uint grfRDTLockType, string pszMkDocument, IVsHierarchy pHier, uint itemid, IntPtr punkDocData, out uint pdwCookie) { throw new NotImplementedException(); }
        public int LockDocument(uint grfRDTLockType, uint dwCookie) { throw new NotImplementedException(); }
        public int UnlockDocument(uint grfRDTLockType, uint dwCookie) { throw new NotImplementedException(); }
        public int FindAndLockDocument(uint dwRDTLockType, string pszMkDocument, out IVsHierarchy ppHier, out uint pitemid, out IntPtr ppunkDocData, out uint pdwCookie) { throw new NotImplementedException(); }
        public int RenameDocument(string pszMkDocumentOld, string pszMkDocumentNew, IntPtr pHier, uint itemidNew) { throw new NotImplementedException(); }
        public int AdviseRunningDocTableEvents(IVsRunningDocTableEvents pSink, out uint pdwCookie) { throw new NotImplementedException(); }
        public int UnadviseRunningDocTableEvents(uint dwCookie) { throw new NotImplementedException(); }
        public int NotifyDocumentChanged(uint dwCookie, uint grfDocChanged) { throw new NotImplementedException(); }
        public int NotifyOnAfterSave(uint dwCookie) { throw new NotImplementedException(); }
        public int SaveDocuments(uint grfSaveOpts, IVsHierarchy pHier, uint itemid, uint docCookie) { throw new NotImplementedException(); }
        public int NotifyOnBeforeSave(uint dwCookie) { throw new NotImplementedException(); }
        public int RegisterDocumentLockHolder(uint grfRDLH, uint dwCookie, IVsDocumentLockHolder pLockHolder, out uint pdwLHCookie) { throw new NotImplementedException(); }
        public int UnregisterDocumentLockHolder(uint dwLHCookie) { throw new NotImplementedException(); }
        public int ModifyDocumentFlags(uint docCookie, uint grfFlags, int fSet) { throw new NotImplementedException(); }

        /// <summary>The editor's pane of a program: its window is the editor's view of the program's logic document.</summary>
        private sealed class Pane : WindowPane, IAcfEditorDocument
        {
            private readonly IWin32Window _view;

            public Pane(IAcfPou pou, WbLanguageContainerDocument document)
            {
                EditedPou = pou;
                var subDocuments = new Fake(typeof(IWbSubDocumentManager));
                subDocuments.Items.Add(document);
                var master = new Fake(typeof(IWbMasterDocument)).Set("SubDocManager", subDocuments.As<IWbSubDocumentManager>());
                _view = new Fake(typeof(IWbMasterSight), typeof(IWin32Window)).Set("Document", master.As<IWbMasterDocument>()).As<IWin32Window>();
            }

            public override IWin32Window Window { get { return _view; } }
            public IAcfPou EditedPou { get; private set; }
            public bool Show(IAcfLanguageContainer languageContainer, uint line, uint column, bool highlight) { throw new NotImplementedException(); }
            public bool Show(IAcfLanguageContainer languageContainer, string subCategoryName, uint line, uint column, uint endLine, uint endColumn, bool highlight) { throw new NotImplementedException(); }
            public bool Show(IAcfBreakpoint breakpoint, bool highlight) { throw new NotImplementedException(); }
        }

        /// <summary>The editor's sub-document of the program's logic.</summary>
        private sealed class Editor : WbLanguageContainerDocument, IWbSubDocument
        {
            public IWbMasterDocument MasterDoc { get { throw new NotImplementedException(); } }
            public IAcfPou Pou { get { throw new NotImplementedException(); } }
            public bool Loaded { get { throw new NotImplementedException(); } }
            public bool Modified { get; set; }
            public WbPouAccessMode PouAccessMode { get { throw new NotImplementedException(); } }
            public IAcfOnlineSessionManager GetOnlineSessionManager() { throw new NotImplementedException(); }
            public IAcfMonitoringSessionProvider GetMonitoringSessionProvider() { throw new NotImplementedException(); }
            public bool OnSave() { throw new NotImplementedException(); }
            public object GetService(Type serviceType) { throw new NotImplementedException(); }
            public void Dispose() { }
            public void CreateDefaultSetting(IWbSettingManager manager) { throw new NotImplementedException(); }
            public void CreateGlobalSetting(IWbSettingManager manager) { throw new NotImplementedException(); }
            public event DocumentReloadedEventHandler DocumentReloaded { add { } remove { } }
            public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        }
    }

    public class AutoRenameTests
    {
        /// <summary>
        /// The package's collector finds the cross-reference producers in AcpExtensions beside
        /// the program.
        /// </summary>
        private static VariableRefactorService Service()
        {
            string producers = Path.GetFileName(typeof(WbCrossReferenceAggregator).Assembly.Location);
            string extensions = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "AcpExtensions");
            Directory.CreateDirectory(extensions);
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, producers), Path.Combine(extensions, producers), true);
            return new VariableRefactorService(new DocumentWindowManager(), new SELDALOR.CrossReferenceBrowserPackage.CrossReferenceCollector(), new AutoRenameService());
        }

        private static void Rename(VariableRefactorService service, ControllerProject project, IAcfVariable variable, string newName)
        {
            service.PreVariableRename(variable, project.Solution);
            variable.Name = newName;
            service.PostVariableRename(variable);
        }

        // The job: a global read by two programs is renamed; both bodies follow, and the editors
        // can undo it.
        [Fact]
        public void RenamedGlobalIsFollowedInEveryProgramAndCanBeUndone()
        {
            var project = new ControllerProject();
            IAcfPou main = project.Program("MainProgram", new string[0], "Start_PB", "Motor_Speed");
            IAcfPou conveyor = project.Program("Conveyor", new string[0], "Motor_Speed", "Belt_Run");
            using (var editors = new OpenEditors(main, conveyor))
            {
                Rename(Service(), project, project.Global("Motor_Speed"), "Conveyor_Speed");

                Assert.Equal(new[] { "Start_PB", "Conveyor_Speed" }, ControllerProject.Operands(main));
                Assert.Equal(new[] { "Conveyor_Speed", "Belt_Run" }, ControllerProject.Operands(conveyor));
                editors.Documents[conveyor].CommandsManager.Undo();
                Assert.Equal(new[] { "Motor_Speed", "Belt_Run" }, ControllerProject.Operands(conveyor));
            }
        }

        // A global may not take the name of a local that a program using it declares: the rename
        // is refused, the old name put back and no body changed.
        [Fact]
        public void RenameOntoALocalOfAUsingProgramIsRefused()
        {
            var project = new ControllerProject();
            IAcfPou conveyor = project.Program("Conveyor", new[] { "Belt_Speed" }, "Motor_Speed");
            IAcfVariable motor = project.Global("Motor_Speed");

            using (var editors = new OpenEditors(conveyor))
            {
                Rename(Service(), project, motor, "Belt_Speed");

                Assert.Equal(1, editors.MessageBoxes);
                Assert.Equal("Motor_Speed", motor.Name);
                Assert.Equal(new[] { "Motor_Speed" }, ControllerProject.Operands(conveyor));
            }
        }
    }
}
