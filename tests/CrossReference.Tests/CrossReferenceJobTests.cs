using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SELDALOR.CrossReferenceBrowserPackage;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.JALRITO.CrossReference;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Imperative.Fbd;
using ZalveLia.Workbench.Internal.CrossReference;

namespace SELDALOR.Micro800CamLibrary
{
    // The controller project type that the browser lists: it checks the type's name.
    public interface Micro800CamLibrary : IAcfCamProject { }
}

namespace CrossReference.Tests
{
    /// <summary>
    /// One controller: a resource with global variables and programs whose FBD bodies (068's
    /// containers) use them, as the project database would hand them to the browser.
    /// </summary>
    internal sealed class ControllerProject
    {
        private readonly Isa5Library _library = new Isa5Library();
        private readonly List<object> _resourceItems = new List<object>();
        private readonly object _resource;
        public readonly IAcfSolution2 Solution;

        public ControllerProject()
        {
            _resource = ElementFake.Make(_resourceItems, new object[] { "Name", "Micro850" }, typeof(IIsa5Resource), typeof(IAcfResource));
            var configuration = ElementFake.Make(new[] { _resource }, new object[] { "Name", "Config" }, typeof(IAcfConfiguration));
            var camProject = ElementFake.Make(new[] { configuration }, new object[0], typeof(SELDALOR.Micro800CamLibrary.Micro800CamLibrary));
            var project = ElementFake.Make(new object[0], new object[] { "CamProject", camProject }, typeof(IAcfProject));
            var projects = ElementFake.Make(new[] { project }, new object[0], typeof(IAcfCollection<IAcfProject>));
            Solution = (IAcfSolution2)ElementFake.Make(new object[0], new object[] { "Projects", projects }, typeof(IAcfSolution2), typeof(IAcfProjectCollectionProvider), typeof(IAcfSolution));
        }

        public IAcfVariable Global(string name)
        {
            var variable = (IAcfVariable)_resourceItems.OfType<IAcfVariable>().FirstOrDefault(v => v.Name == name)
                ?? (IAcfVariable)ElementFake.Make(new object[0], new object[] { "Name", name, "Kind", AcfVariableKind.Var, "Parent", _resource }, typeof(IIsa5Variable), typeof(IAcfVariable));
            if (!_resourceItems.Contains(variable))
                _resourceItems.Add(variable);
            return variable;
        }

        /// <summary>
        /// A program whose FBD body reads each operand, resolved to the global of its name.
        /// </summary>
        public IAcfPou Program(string name, params string[] operands)
        {
            var containers = new List<object>();
            var pou = (IAcfPou)ElementFake.Make(containers, new object[] { "Name", name, "Kind", AcfPouKind.Program, "Parent", _resource }, typeof(IIsa5Program), typeof(IAcfPou));
            var body = new Isa5FBDLanguageContainer(_library, new System.Drawing.Size(10, 10), new System.Drawing.Point(1, 1));
            body.Parent = pou;
            var parser = (IAcfExpressionParser)_library.GetService(typeof(IAcfExpressionParser));
            foreach (string operand in operands)
            {
                var access = (IAcfVariableAccess)parser.ParseExpression(null, operand);
                body.Statements.Add(access);
                access.Variable = Global(operand);
            }
            containers.Add(body);
            _resourceItems.Add(pou);
            return pou;
        }
    }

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
            var project = new ControllerProject();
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
            var project = new ControllerProject();
            IAcfPou locked = project.Program("Secret");
            project.Global("Spare_Timer");
            var lockReference = (IWbCrossReference)ElementFake.Make(new object[0], new object[] { "Kind", WbCrossReferenceKind.OtherConflict, "Referred", locked }, typeof(IWbCrossReference));
            var service = new CrossReferenceDataService(project.Solution, new LockedPouCollector(lockReference));

            service.RefreshData(project.Solution);

            Assert.True(service.HasLockedPous);
            Assert.Empty(service.GetCrossReferences());
            Assert.Empty(service.GetUnusedElements());
            Assert.Equal("Secret", service.GetSolutionData().ControllerProjectDataList.Single().PouList.Single().PouName);
        }
    }
}
