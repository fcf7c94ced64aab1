using System.Collections.Generic;
using System.IO;
using System.Linq;
using SELDALOR.Framework.AutoRenamePackage;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.JALRITO.CrossReference;
using ZalveLia.Workbench.Internal.Command;
using ZalveLia.Workbench.Mlge.Core;
using Workbench.Tests;

namespace ControllerModel.Tests
{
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
