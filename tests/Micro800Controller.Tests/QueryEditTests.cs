using System;
using System.IO;
using System.Linq;
using LogicEngineStandIn;
using SELDALOR.CCWShellUtilities;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// The part that changes with an edit of a project's element, for which the edit asks the
    /// password and the check-out: the project's library, which holds the element.
    /// </summary>
    [Collection("controller")]
    public class QueryEditTests
    {
        [Fact]
        public void AVariableOfTheResourceChangesWithTheProjectsLibrary()
        {
            HostProject project = HostShell.Instance.NewProject(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project", "queryedit.xml"), "2080-LC50-24QWB");
            var resource = (IAcfVariableCollectionProvider)Micro800Utility.GetMicro800Resource();
            IAcfVariable variable = resource.CreateVariable();
            variable.Name = "Speed";
            resource.Variables.Add(variable);
            // Under Mono the library's configuration list stops at CollectionChangedEventManager.AddListener (Isa5Library.GetConfigurationsCore).
            project.Document.GetCollectionsItems<IAcfConfiguration>().Single().Parent = project.Document;

            Assert.Same(project.Document, variable.GetQueryEditDependentParts().Single());
        }
    }
}
