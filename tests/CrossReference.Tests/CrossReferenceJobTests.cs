using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SELDALOR.CrossReferenceBrowserPackage;
using Workbench.Tests;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.JALRITO.CrossReference;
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

        private sealed class LockedPouCollector : ICrossReferenceCollector
        {
            private readonly IWbCrossReference _lock;
            public LockedPouCollector(IWbCrossReference lockReference) { _lock = lockReference; }
            public IEnumerable<IWbCrossReference> CollectCrossReference(IAcfSolution2 solution) { return new[] { _lock }; }
            public void Dispose() { }
        }

        // A locked POU may hide uses of globals: none is then called unused, and the POU is
        // listed without its locals.
        [Fact]
        public void LockedPouKeepsGlobalsOffTheUnusedList()
        {
            var project = new ControllerProject(typeof(SELDALOR.Micro800CamLibrary.Micro800CamLibrary));
            IAcfPou locked = project.Program("Secret");
            project.Global("Spare_Timer");
            var lockReference = new Fake(typeof(IWbCrossReference)).Set("Kind", WbCrossReferenceKind.OtherConflict).Set("Referred", locked).As<IWbCrossReference>();
            var service = new CrossReferenceDataService(project.Solution, new LockedPouCollector(lockReference));

            service.RefreshData(project.Solution);

            Assert.True(service.HasLockedPous);
            Assert.Empty(service.GetCrossReferences());
            Assert.Empty(service.GetUnusedElements());
            Assert.Equal("Secret", service.GetSolutionData().ControllerProjectDataList.Single().PouList.Single().PouName);
        }
    }
}
