using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.JALRITO.CrossReference;
using ZalveLia.Workbench.Aam.CrossReference;
using ZalveLia.Workbench.CrossReference;

namespace Workbench.Tests
{
    public class CrossReferenceServiceTests
    {
        /// <summary>
        /// The POUs that refer to the symbol, from the producer of the variable cross references. (Over
        /// ControllerProject's Fake resource: the producer's listing of a model resource's POUs stops
        /// under Mono at CollectionChangedEventManager.AddListener.)
        /// </summary>
        private static IEnumerable<string> ReferringPous(ControllerProject controller, IAcfSymbolicElement symbol)
        {
            return new WbVariableCrossReferenceProducer().CollectCrossReferences(controller.Project)
                .Where(r => r.Referred == symbol)
                .Select(r => r.Referring.GetThreadElements<IAcfPou>().First().Name)
                .OrderBy(n => n);
        }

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
            var controller = new ControllerProject();
            IAcfVariableAccess access = ControllerProject.Accesses(controller.Program("MainProgram", "Start_PB", "Motor_Speed"))[1];
            controller.Program("Conveyor", "Motor_Speed", "Belt_Run");

            bool shown;
            CrossRefServiceEventArgs opened = Show(access, out shown);

            Assert.True(shown);
            Assert.Same(controller.Global("Motor_Speed"), opened.Context);
            Assert.Same(access, opened.ContextAccess);
            Assert.Equal(new[] { "Conveyor", "MainProgram" }, ReferringPous(controller, opened.Context));
        }

        // A member of a structured variable shows the references of the whole variable.
        [Fact]
        public void MemberAccessShowsItsStructuredVariable()
        {
            var controller = new ControllerProject();
            var structure = new Fake(typeof(IAcfDataType)).Set("Name", "MOTOR").Set("IsComplexType", true).As<IAcfDataType>();
            IAcfVariable motor = controller.Global("Motor", structure);
            var member = new Fake(typeof(IAcfVariable)).Set("Name", "Speed").Set("Parent", motor).As<IAcfVariable>();
            IAcfVariableAccess access = ControllerProject.Accesses(controller.Program("MainProgram", "Motor"))[0];
            access.Variable = member;

            bool shown;
            Assert.Same(motor, Show(access, out shown).Context);
        }

        [Fact]
        public void OnlyExpressionsOpenTheBrowserAndOnlyWhenItListens()
        {
            var controller = new ControllerProject();
            IAcfVariableAccess access = ControllerProject.Accesses(controller.Program("MainProgram", "Start_PB"))[0];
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
