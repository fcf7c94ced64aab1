using System.Collections.Generic;
using System.IO;
using System.Linq;
using SELDALOR.Framework.AutoRenamePackage;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.JALRITO.CrossReference;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Imperative.Fbd;
using ZalveLia.Workbench.Internal.Command;
using ZalveLia.Workbench.Mlge.Core;

namespace ControllerModel.Tests
{
    /// <summary>
    /// A controller project: a resource with global variables and programs whose FBD bodies (068's
    /// containers) read them.
    /// </summary>
    internal sealed class ControllerProject
    {
        private readonly Isa5Library _library = new Isa5Library();
        private readonly List<object> _items = new List<object>();
        private readonly IAcfResource _resource;
        public readonly IAcfSolution2 Solution;

        public ControllerProject()
        {
            _resource = ProjectTree.Make<IAcfResource>(_items, new object[] { "Name", "Micro850" }, typeof(IIsa5Resource));
            var configuration = ProjectTree.Make<IAcfConfiguration>(new List<object> { _resource }, new object[] { "Name", "Config" });
            var cam = ProjectTree.Make<IAcfCamProject>(new List<object> { configuration }, new object[0]);
            var project = ProjectTree.Make<IAcfProject>(null, new object[] { "CamProject", cam });
            var projects = ProjectTree.Make<IAcfCollection<IAcfProject>>(new List<object> { project }, new object[0]);
            Solution = ProjectTree.Make<IAcfSolution2>(null, new object[] { "Projects", projects }, typeof(IAcfSolution));
        }

        public IAcfVariable Global(string name)
        {
            return _items.OfType<IAcfVariable>().FirstOrDefault(v => v.Name == name) ?? Add(ProjectTree.Make<IAcfVariable>(null, new object[] { "Name", name, "Parent", _resource, "Attributes", 0 }, typeof(IIsa5Variable), typeof(IAcfAttributes)));
        }

        private IAcfVariable Add(IAcfVariable variable)
        {
            _items.Add(variable);
            return variable;
        }

        public IAcfPou Program(string name, string[] locals, params string[] operands)
        {
            var containers = new List<object>();
            var localVariables = new List<object>();
            var pou = ProjectTree.Make<IAcfPou>(containers, new object[] { "Name", name, "Parent", _resource,
                "Variables", ProjectTree.Make<IAcfCollection<IAcfVariable>>(localVariables, new object[0]),
                "LangageContainers", ProjectTree.Make<IAcfCollection<IAcfLanguageContainer>>(containers, new object[0]) }, typeof(IIsa5Program));
            localVariables.AddRange(locals.Select(l => ProjectTree.Make<IAcfVariable>(null, new object[] { "Name", l, "Parent", pou })));
            var body = new Isa5FBDLanguageContainer(_library, new System.Drawing.Size(10, 10), new System.Drawing.Point(1, 1)) { Parent = pou };
            var parser = (IAcfExpressionParser)_library.GetService(typeof(IAcfExpressionParser));
            foreach (string operand in operands)
            {
                var access = (IAcfVariableAccess)parser.ParseExpression(null, operand);
                body.Statements.Add(access);
                access.Variable = Global(operand);
            }
            containers.Add(body);
            _items.Add(pou);
            return pou;
        }

        public static string[] Operands(IAcfPou pou)
        {
            return pou.GetCollectionsItems<Isa5FBDLanguageContainer>().Single().Statements.OfType<IAcfVariableAccess>().Select(a => a.Reference).ToArray();
        }
    }

    /// <summary>
    /// The editor windows (the IDE's, not here): each POU's edit runs through its logic editor
    /// document's command history; a refused rename is noted.
    /// </summary>
    internal sealed class EditorWindows : IDocumentWindowManager
    {
        public readonly Dictionary<IAcfPou, WbLanguageContainerDocument> Documents = new Dictionary<IAcfPou, WbLanguageContainerDocument>();
        public string Refusal;
        private IAcfPou _open;

        public IAcfEditorDocument OpenPouWindow(IAcfPou pou)
        {
            _open = pou;
            if (!Documents.ContainsKey(pou)) Documents[pou] = new WbLanguageContainerDocument();
            return null;
        }

        public void DoCommand(IAcfEditorDocument documentWindow, IWbCommand command) { Documents[_open].CommandsManager.Do(command); }
        public void ReportLocalRenameLogicChangeError(IAcfVariable variable, string oldName) { Refusal = oldName; }
        public void ReportGlobalRenameLogicChangeError(IAcfVariable variable, string oldName, IAcfPou conflictPou) { Refusal = conflictPou.Name; }
        public void ReportLockedPouOrUnopenPvc(string oldName, bool isSystemVariable, bool hasLockedPou, bool hasUnopenPvc) { }
        public void ReportStartRename() { }
        public void ReportCrossReferenceCollectionComplete(int numberOfPousToRename) { }
        public void ClearStatusBar() { }
        public void ReportRenameProgress(string pouName) { }
        public void ReportRenameCompleted() { }
        public void SaveActiveWindow() { }
        public void RestoreActiveWindow() { }
    }

    public class AutoRenameTests
    {
        /// <summary>
        /// The package's collector finds the cross-reference producers in AcpExtensions beside
        /// the program.
        /// </summary>
        private static VariableRefactorService Service(EditorWindows windows)
        {
            string producers = Path.GetFileName(typeof(WbCrossReferenceAggregator).Assembly.Location);
            string extensions = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "AcpExtensions");
            Directory.CreateDirectory(extensions);
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, producers), Path.Combine(extensions, producers), true);
            return new VariableRefactorService(windows, new SELDALOR.CrossReferenceBrowserPackage.CrossReferenceCollector(), new AutoRenameService());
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
            var windows = new EditorWindows();

            Rename(Service(windows), project, project.Global("Motor_Speed"), "Conveyor_Speed");

            Assert.Equal(new[] { "Start_PB", "Conveyor_Speed" }, ControllerProject.Operands(main));
            Assert.Equal(new[] { "Conveyor_Speed", "Belt_Run" }, ControllerProject.Operands(conveyor));
            foreach (var document in windows.Documents.Values) document.CommandsManager.Undo();
            Assert.Equal(new[] { "Motor_Speed", "Belt_Run" }, ControllerProject.Operands(conveyor));
        }

        // A global may not take the name of a local that a program using it declares: the rename
        // is refused, the old name put back and no body changed.
        [Fact]
        public void RenameOntoALocalOfAUsingProgramIsRefused()
        {
            var project = new ControllerProject();
            IAcfPou conveyor = project.Program("Conveyor", new[] { "Belt_Speed" }, "Motor_Speed");
            var windows = new EditorWindows();
            IAcfVariable motor = project.Global("Motor_Speed");

            Rename(Service(windows), project, motor, "Belt_Speed");

            Assert.Equal("Conveyor", windows.Refusal);
            Assert.Equal("Motor_Speed", motor.Name);
            Assert.Equal(new[] { "Motor_Speed" }, ControllerProject.Operands(conveyor));
        }
    }
}
