using System.Data;
using System.IO;
using System.Linq;
using LogicEngineStandIn;
using Xunit;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport;

namespace ObviFen.Tests
{
    public class PouKindTests
    {
        // The project tree's new POU and the XML import make a program, a function and a function block through the
        // resource's factory: each has its kind, and so can be named.
        [Fact]
        public void PousMadeByTheResourcesFactoryHaveTheirKindsAndCanBeNamed()
        {
            try
            {
                ProjectStructure data;
                IAcfPouCollectionProvider resource = OpenResource(out data);
                var pous = new IAcfPou[] { resource.CreateProgram(), resource.CreateFunction(), resource.CreateFunctionBlock() };
                pous[0].Name = "Main";
                pous[1].Name = "Scale";
                pous[2].Name = "Motor";

                Assert.Equal(new[] { "Main Program", "Scale Function", "Motor FunctionBlock" }, pous.Select(p => p.Name + " " + p.Kind));
            }
            finally
            {
                HostShell.Instance.CloseProject();
            }
        }

        // A loaded project's POU rows (POUs.RefPOUtype 1, 2 and 3, each with its program, function or function block
        // row) are wrapped as a program, a function and a function block, of those kinds.
        [Fact]
        public void LoadedPouRowsAreWrappedAsTheirTypeCodesSay()
        {
            try
            {
                ProjectStructure data;
                OpenResource(out data);
                var wrappers = new[] { data.Programs, data.Functions, (DataTable)data.Function_blocks }.Select((table, i) =>
                {
                    DataRow pou = data.POUs.NewRow();
                    pou["Name"] = "Pou" + (i + 1);
                    pou["RefPOUtype"] = i + 1;
                    pou["Is1499"] = false;
                    pou["RefResource"] = data.Resources.Rows[0]["RefResource"];
                    data.POUs.Rows.Add(pou);
                    DataRow definition = table.NewRow();
                    definition["RefPOUs"] = pou["RefPOUs"];
                    table.Rows.Add(definition);
                    return (IAcfPou)Isa5DataBox.GetWrapper(pou);
                }).ToArray();

                Assert.Equal(new[] { "Isa5Program Program", "Isa5Function Function", "Isa5FunctionBlock FunctionBlock" }, wrappers.Select(w => w.GetType().Name + " " + w.Kind));
            }
            finally
            {
                HostShell.Instance.CloseProject();
            }
        }

        /// <summary>The resource of a new controller project, as the program opens it, and the project's tables.</summary>
        private static IAcfPouCollectionProvider OpenResource(out ProjectStructure data)
        {
            var project = HostShell.Instance.NewProject(Path.Combine(Path.GetTempPath(), "PouKindTests", "Project1.xml"), "2080-LC50-24QWB");
            var library = (Isa5Library)project.Document;
            var configuration = (IIsa5Configuration)library.GetCollectionsItems<IAcfConfiguration>().Single();
            IAcfResource resource = configuration.Resources.Single();
            // Under Mono the library's configuration list stops at CollectionChangedEventManager.AddListener (Isa5Library.GetConfigurationsCore).
            configuration.Parent = library;
            data = project.Document.Data;
            return (IAcfPouCollectionProvider)resource;
        }
    }
}
