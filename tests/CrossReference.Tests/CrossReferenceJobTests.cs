using System;
using System.IO;
using System.Linq;
using SELDALOR.CrossReferenceBrowserPackage;
using Workbench.Tests;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.JALRITO.CrossReference;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.Workbench.Internal.CrossReference;

namespace SELDALOR.Micro800CamLibrary
{
    // The browser lists a project only when its document's type has the name of 285's class, which
    // can't list its configurations under Mono (its configuration list needs WPF's
    // CollectionChangedEventManager, which Mono lacks).
    public interface Micro800CamLibrary : IAcfCamProject { }
}

namespace CrossReference.Tests
{
    public class CrossReferenceJobTests
    {
        /// <summary>
        /// The package's collector finds its producers in AcpExtensions under the current folder.
        /// </summary>
        private static CrossReferenceCollector Collector()
        {
            string folder = Path.GetDirectoryName(typeof(WbCrossReferenceAggregator).Assembly.Location);
            Directory.CreateDirectory(Path.Combine(folder, "AcpExtensions"));
            File.Copy(typeof(WbCrossReferenceAggregator).Assembly.Location, Path.Combine(folder, "AcpExtensions", Path.GetFileName(typeof(WbCrossReferenceAggregator).Assembly.Location)), true);
            Environment.CurrentDirectory = folder;
            return new CrossReferenceCollector();
        }

        // The job: a variable used in two programs has one reference from each; a global no
        // body uses is listed as unused.
        [Fact]
        public void VariableUsedInTwoPousHasAReferenceFromEach()
        {
            var project = new ControllerProject(typeof(SELDALOR.Micro800CamLibrary.Micro800CamLibrary));
            project.Program("MainProgram", "Start_PB", "Motor_Speed");
            project.Program("Conveyor", "Motor_Speed", "Belt_Run");
            project.Global("Spare_Timer");
            var service = new CrossReferenceDataService(project.Solution, Collector());

            service.RefreshData(project.Solution);

            var references = service.GetCrossReferences().Where(e => e.ReferredElement.Name == "Motor_Speed").ToList();
            Assert.Equal(new[] { "Conveyor", "MainProgram" }, references.Select(e => e.ReferringElement.Container).OrderBy(c => c));
            Assert.All(references, e => Assert.Equal(WbCrossReferenceKind.Read, e.Access));
            Assert.All(references, e => Assert.Equal("Micro850", e.ReferringElement.Device));
            Assert.Equal(new[] { "Spare_Timer" }, service.GetUnusedElements().Select(e => e.Name));
        }

        // The job: a POU locked by its password can't be searched, so the producer gives it as one
        // locked entry instead of its uses: no global is then called unused, and the POU is listed
        // without its locals. The model is ControllerProject's, the POU answering IsLocked as 068's
        // Isa5Pou does: under Mono a project's Isa5Resource.Pous stops in WPF's
        // CollectionChangedEventManager.AddListener (its data-type list's sync).
        [Fact]
        public void LockedPouKeepsGlobalsOffTheUnusedList()
        {
            var project = new ControllerProject(typeof(SELDALOR.Micro800CamLibrary.Micro800CamLibrary));
            var locked = new Fake(typeof(IAcfPou), typeof(IIsa5PasswordProvider)).Set("Name", "Secret").Set("Parent", project.Resource).Set("IsLocked", true);
            locked.Items.Add(new Fake(typeof(IAcfVariable)).Set("Name", "Key").Set("Parent", locked.As<IAcfPou>()).As<IAcfVariable>());
            Fake.Of(project.Resource).Items.Add(locked.As<IAcfPou>());
            project.Global("Spare_Timer");
            var service = new CrossReferenceDataService(project.Solution, Collector());

            service.RefreshData(project.Solution);

            Assert.Same(locked.As<IAcfPou>(), service.LockedPous.Single());
            Assert.Empty(service.GetCrossReferences());
            Assert.Empty(service.GetUnusedElements());
            Assert.Empty(service.GetSolutionData().ControllerProjectDataList.Single().PouList.Single(p => p.PouName == "Secret").LocalVars);
        }
    }
}
