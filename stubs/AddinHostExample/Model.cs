// Part of the example of the workbench shell: the project that the shell has open, read from a
// small XML description (see Plant.xml): projects, configurations (devices), resources with their
// variables and I/O devices with their OEM parameters. Each element is a StandIn of the workbench
// interfaces that the add-ins read. The controller compiler is the shell's too: its symbol table
// file is written here from the resource's variables, in the layout the symbol reader reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace AddinHostExample
{
    /// <summary>The persistent id of an element of the shell's project: its path in the project.</summary>
    public class ElementId : AcfPersistId
    {
        private readonly string path;

        public ElementId(string path)
        {
            this.path = path;
        }

        protected override string SerializeCore()
        {
            return path;
        }
    }

    public class Model
    {
        public IAcfSolution Solution { get; private set; }
        public List<IAcfProject> Projects { get; private set; }
        public List<IIsa5Resource> Resources { get; private set; }
        /// <summary>What the shell's compiler was asked for, in order.</summary>
        public List<string> CompilerLog { get; private set; }

        private static readonly Dictionary<string, int[]> SymbolTypes = new Dictionary<string, int[]>
        {   // name: id, size, base type of the symbol table
            { "BOOL", new[] { 1, 1, 1 } }, { "SINT", new[] { 2, 1, 2 } }, { "DINT", new[] { 3, 4, 3 } },
            { "REAL", new[] { 4, 4, 5 } }, { "INT", new[] { 5, 2, 9 } }, { "UINT", new[] { 6, 2, 10 } },
            { "UDINT", new[] { 7, 4, 11 } }
        };

        public Model(string xmlFile)
        {
            Projects = new List<IAcfProject>();
            Resources = new List<IIsa5Resource>();
            CompilerLog = new List<string>();
            string baseFolder = Path.GetDirectoryName(Path.GetFullPath(xmlFile));
            foreach (XElement p in XDocument.Load(xmlFile).Root.Elements("Project"))
                Projects.Add(Project(p, Path.Combine(baseFolder, (string)p.Attribute("Folder") ?? (string)p.Attribute("Name"))));
            StandIn solution = StandIn.Make(null, typeof(IAcfSolution));
            solution.Set("Name", "Solution");
            solution.Set("Projects", StandIn.Collection(Projects, typeof(IAcfCollection<IAcfProject>)));
            Solution = (IAcfSolution)solution.Object;
        }

        private IAcfProject Project(XElement p, string folder)
        {
            string name = (string)p.Attribute("Name");
            StandIn project = StandIn.Make(null, typeof(IAcfProject));
            StandIn library = StandIn.Make(null, typeof(IIsa5Library), typeof(IAcfCamProject), typeof(IAcfConfigurationCollectionProvider));
            StandIn document = StandIn.Make(null, typeof(IAcfDocument));
            StandIn targetData = StandIn.Make(null, typeof(IAcfOnlineSessionManager), typeof(IIsa5TargetData));
            targetData.Set("GenerateSymbolTableFile", (Func<object[], object>)(a => { WriteSymbolTable((IIsa5Resource)a[0], (string)a[1]); return null; }));
            targetData.Set("GenerateNetworkRoutingFile", (Func<object[], object>)(a => { CompilerLog.Add("routing file of " + ((IAcfConfiguration)a[0]).Name); return null; }));
            targetData.Set("GenerateDeviceBinaryFiles", (Func<object[], object>)(a => { CompilerLog.Add("binaries of " + ((IAcfConfiguration)a[0]).Name); return null; }));

            var configurations = p.Elements("Configuration").Select(c => Configuration(c, library.Object, folder, name)).ToList();
            library.Set("Name", name).Set("Root", library.Object).Set("Document", document.Object)
                   .Set("OnlineSessionManager", targetData.Object).Set("Moniker", Path.Combine(folder, name + ".acfproj"))
                   .Set("Configurations", StandIn.Collection(configurations, typeof(IAcfCollection<IAcfConfiguration>)))
                   .Set("GetCollectionsItems", Items(() => configurations.Cast<object>()));
            project.Set("Name", name).Set("ProjectFolder", folder).Set("ProjectFile", Path.Combine(folder, name + ".acfproj"))
                   .Set("CamProject", library.Object);
            return (IAcfProject)project.Object;
        }

        private IAcfConfiguration Configuration(XElement c, object library, string folder, string projectName)
        {
            string name = (string)c.Attribute("Name");
            StandIn configuration = StandIn.Make(null, typeof(IIsa5Configuration), typeof(ZalveLia.Acf.Core.DistributedComponents.IAcfCorePort));
            var resources = c.Elements("Resource").Select(r => Resource(r, configuration.Object, library, Path.Combine(folder, name), projectName + "." + name)).ToList();
            configuration.Set("Name", name).Set("Root", library).Set("Parent", library).Set("Id", new ElementId(projectName + "/" + name))
                .Set("Resources", StandIn.Collection(resources, typeof(IAcfCollection<IAcfResource>)))
                .Set("GetCollectionsItems", Items(() => resources.Cast<object>()));
            return (IAcfConfiguration)configuration.Object;
        }

        private IAcfResource Resource(XElement r, object configuration, object library, string folder, string parentName)
        {
            string name = (string)r.Attribute("Name");
            folder = Path.Combine(folder, name);
            StandIn resource = StandIn.Make(null, typeof(IIsa5Resource), typeof(IAcfFileSystemBound));
            var variables = r.Elements("Variable").Select(v => (object)StandIn.Make(null, typeof(IAcfVariable))
                .Set("Name", (string)v.Attribute("Name")).Set("Comment", (string)v.Attribute("Comment") ?? "")
                .Set("TypeName", (string)v.Attribute("Type")).Object).ToList();
            var devices = r.Elements("IODevice").Select(IODevice).ToList();
            resource.Set("Name", name).Set("FullName", parentName + "." + name).Set("Comment", "")
                .Set("Number", (int?)r.Attribute("Number") ?? 1).Set("Root", library).Set("Parent", configuration).Set("Library", library)
                .Set("IoDeviceInstances", StandIn.Collection(devices, typeof(IAcfCollection<IIsa5IODeviceInstance>)))
                .Set("GetFileSystemPath", (Func<object[], object>)(a => Directory.CreateDirectory(folder)))
                .Set("GetThreadElements", Items(() => new[] { configuration, library }))
                .Set("GetCollectionsItems", Items(() => variables));
            Resources.Add((IIsa5Resource)resource.Object);
            return (IAcfResource)resource.Object;
        }

        private static IIsa5IODeviceInstance IODevice(XElement d)
        {
            var type = (AcfStandardDataType)Enum.Parse(typeof(AcfStandardDataType), (string)d.Attribute("DataType"));
            object dataType = StandIn.Make(null, typeof(IAcfDataType)).Set("StandardDataType", type).Object;
            object ioDevice = StandIn.Make(null, typeof(IIsa5IODevice))
                .Set("Direction", (Isa5Direction)Enum.Parse(typeof(Isa5Direction), (string)d.Attribute("Direction")))
                .Set("DataType", dataType).Object;
            var parameters = d.Elements("Param").Select(p => (IIsa5OemParameterValue)StandIn.Make(null, typeof(IIsa5OemParameterValue))
                .Set("OemParameter", StandIn.Make(null, typeof(IIsa5OemParameter)).Set("Name", (string)p.Attribute("Name")).Object)
                .Set("Value", (string)p.Attribute("Value")).Object).ToList();
            return (IIsa5IODeviceInstance)StandIn.Make(null, typeof(IIsa5IODeviceInstance))
                .Set("Index", (int)d.Attribute("Index")).Set("NbOfChannels", (int)d.Attribute("Channels"))
                .Set("IODevice", ioDevice)
                .Set("OemParameterValues", StandIn.Collection(parameters, typeof(IAcfCollection<IIsa5OemParameterValue>))).Object;
        }

        /// <summary>GetCollectionsItems&lt;T&gt; and the like: the items that are T.</summary>
        private static Func<Type[], object[], object> Items(Func<IEnumerable<object>> items)
        {
            return (types, args) =>
            {
                var matching = items().Where(types[0].IsInstanceOfType).ToArray();
                Array result = Array.CreateInstance(types[0], matching.Length);
                Array.Copy(matching, result, matching.Length);
                return result;
            };
        }

        /// <summary>
        /// The compiler's symbol table of a resource (IDS&lt;number&gt;01): a header, the
        /// resource's path, then a text block of the types and variables.
        /// </summary>
        private void WriteSymbolTable(IIsa5Resource resource, string folder)
        {
            var text = new StringBuilder("[TYPE]\n");
            foreach (var t in SymbolTypes)
                text.AppendFormat("T{0}={1},0,{2},{3}\n", t.Value[0], t.Key, t.Value[1], t.Value[2]);
            text.Append("[VARIABLE]\n");
            int id = 1, va = 0x100;
            foreach (IAcfVariable v in ((IAcfElement)resource).GetCollectionsItems<IAcfVariable>())
            {
                int[] type = SymbolTypes[(string)StandIn.Of(v).Get("TypeName")];
                text.AppendFormat("V{0}={1},0,0x{2:X4},0,0x0000,0,{3},0,0,0,{4}\n", id++, v.Name, va, type[0], type[1]);
                va += 4;
            }
            text.Append("[END]\n");
            byte[] block = Encoding.ASCII.GetBytes(text.ToString());
            string file = Path.Combine(folder, "IDS" + resource.Number.ToString("D3") + "01");
            using (var writer = new BinaryWriter(File.Create(file)))
            {
                writer.Write(Encoding.ASCII.GetBytes("IXMS".PadRight(16, '\0')));
                uint[] header = { 1, 0x5A5A1234, 0, 0, 0, (uint)block.Length, 0, 0, 0, 0, 1, 0, 0 };
                foreach (uint h in header) writer.Write(h);
                writer.Write(Encoding.ASCII.GetBytes(resource.FullName.Replace('.', '\\') + "\0" + resource.Name + "\0"));
                writer.Write(new byte[25]);
                writer.Write(block);
            }
            CompilerLog.Add("symbol table " + Path.GetFileName(file));
        }
    }
}
