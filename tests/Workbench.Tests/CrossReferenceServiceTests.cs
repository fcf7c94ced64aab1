using System;
using System.Collections.Generic;
using System.Linq;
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
using ZalveLia.Workbench.Aam.CrossReference;
using ZalveLia.Workbench.CrossReference;

namespace Workbench.Tests
{
    /// <summary>
    /// One ObviFen controller as its project database would hand it over: a resource with global variables
    /// and programs whose FBD bodies (068's containers, read by 068's parser) use them.
    /// </summary>
    internal sealed class ObviFenController
    {
        private readonly Isa5Library _library = new Isa5Library();
        private readonly Fake _resource = new Fake(typeof(IIsa5Resource), typeof(IAcfResource)).Set("Name", "Micro850");
        public readonly IAcfProject Project;

        public ObviFenController()
        {
            var configuration = new Fake(typeof(IAcfConfiguration)).Set("Name", "Config");
            configuration.Items.Add(_resource.As<IAcfResource>());
            var camProject = new Fake(typeof(IAcfCamProject));
            camProject.Items.Add(configuration.As<IAcfConfiguration>());
            Project = new Fake(typeof(IAcfProject)).Set("CamProject", camProject.As<IAcfCamProject>()).As<IAcfProject>();
        }

        public IAcfVariable Global(string name, IAcfDataType type = null)
        {
            var variable = _resource.Items.OfType<IAcfVariable>().FirstOrDefault(v => v.Name == name);
            if (variable == null)
            {
                variable = new Fake(typeof(IIsa5Variable), typeof(IAcfVariable)).Set("Name", name).Set("Kind", AcfVariableKind.Var)
                    .Set("Parent", _resource.As<IAcfResource>()).Set("DataType", type).As<IAcfVariable>();
                _resource.Items.Add(variable);
            }

            return variable;
        }

        /// <summary>
        /// A program whose FBD body reads each operand, resolved to the global of its name; gives its accesses.
        /// </summary>
        public List<IAcfVariableAccess> Program(string name, params string[] operands)
        {
            var pou = new Fake(typeof(IIsa5Program), typeof(IAcfPou)).Set("Name", name).Set("Kind", AcfPouKind.Program).Set("Parent", _resource.As<IAcfResource>());
            var body = new Isa5FBDLanguageContainer(_library, new System.Drawing.Size(10, 10), new System.Drawing.Point(1, 1));
            body.Parent = pou.As<IAcfPou>();
            var parser = (IAcfExpressionParser)_library.GetService(typeof(IAcfExpressionParser));
            var accesses = new List<IAcfVariableAccess>();
            foreach (string operand in operands)
            {
                var access = (IAcfVariableAccess)parser.ParseExpression(null, operand);
                body.Statements.Add(access);
                access.Variable = Global(operand);
                accesses.Add(access);
            }

            pou.Items.Add(body);
            _resource.Items.Add(pou.As<IAcfPou>());
            return accesses;
        }

        /// <summary>
        /// The POUs that refer to the symbol, from the producer of the variable cross references.
        /// </summary>
        public IEnumerable<string> ReferringPous(IAcfSymbolicElement symbol)
        {
            return new WbVariableCrossReferenceProducer().CollectCrossReferences(Project)
                .Where(r => r.Referred == symbol)
                .Select(r => r.Referring.GetThreadElements<IAcfPou>().First().Name)
                .OrderBy(n => n);
        }
    }

    public class CrossReferenceServiceTests
    {
        private static CrossRefServiceEventArgs Show(IAcfElement element, out bool shown)
        {
            var service = new WbCrossReferenceService(null);
            CrossRefServiceEventArgs opened = null;
            service.SelectSymbolicElement += (sender, e) => opened = (CrossRefServiceEventArgs)e;
            shown = service.ShowCrossRefBrowserWindow(element);
            return opened;
        }

        // The job: cross references asked on a variable used in two programs open the browser on that
        // variable, which both programs refer to.
        [Fact]
        public void VariableUsedInTwoPousOpensTheBrowserOnIt()
        {
            var controller = new ObviFenController();
            IAcfVariableAccess access = controller.Program("MainProgram", "Start_PB", "Motor_Speed")[1];
            controller.Program("Conveyor", "Motor_Speed", "Belt_Run");

            bool shown;
            CrossRefServiceEventArgs opened = Show(access, out shown);

            Assert.True(shown);
            Assert.Same(controller.Global("Motor_Speed"), opened.Context);
            Assert.Same(access, opened.ContextAccess);
            Assert.Equal(new[] { "Conveyor", "MainProgram" }, controller.ReferringPous(opened.Context));
        }

        // A member of a structured variable shows the references of the whole variable.
        [Fact]
        public void MemberAccessShowsItsStructuredVariable()
        {
            var controller = new ObviFenController();
            var structure = new Fake(typeof(IAcfDataType)).Set("Name", "MOTOR").Set("IsComplexType", true).As<IAcfDataType>();
            IAcfVariable motor = controller.Global("Motor", structure);
            var member = new Fake(typeof(IAcfVariable)).Set("Name", "Speed").Set("Parent", motor).As<IAcfVariable>();
            IAcfVariableAccess access = controller.Program("MainProgram", "Motor")[0];
            access.Variable = member;

            bool shown;
            Assert.Same(motor, Show(access, out shown).Context);
        }

        [Fact]
        public void OnlyExpressionsOpenTheBrowserAndOnlyWhenItListens()
        {
            var controller = new ObviFenController();
            IAcfVariableAccess access = controller.Program("MainProgram", "Start_PB")[0];
            var service = new WbCrossReferenceService(null);

            Assert.False(service.ShowCrossRefBrowserWindow(access));
            bool shown;
            Assert.Null(Show(controller.Global("Start_PB"), out shown));
            Assert.False(shown);
            Assert.True(service.IsElementSupported(controller.Global("Start_PB")));
        }

        [Fact]
        public void MainBuilderNeedsFilters()
        {
            Assert.Throws<ArgumentNullException>(() => new WbMainCrossReferenceBuilder(null).UpdateCrossReference(null));
        }
    }
}
