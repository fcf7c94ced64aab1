// The iXMS add-in's job as the shell runs it: the user selects the module's resource and opens its
// configuration, edits it (the Ethernet port and one DNP3 point mapped to a tag), accepts the edits
// and saves the project; the project is closed and the configuration opened again; then the build
// runs the add-in's post-compile task over the project.
using System;
using System.IO;
using System.Linq;
using EnvDTE;
using ixmeRex.DNP3Config;
using ixmeRex.IXMS;
using ZalveLia.Acf.Control;

namespace AddinHostExample
{
    public static partial class Program
    {
        private const string ConfigureCommand = "ixmeRex.Connect.selneBexOpenConfigResource";
        private const string EditorCaption = "iXMS Communication Configuration";

        public static bool Module(Shell shell, Model model)
        {
            var connect = Connect<ixmeRex.Connect>(shell);
            shell.RaiseSolutionEvent("OnAfterOpenProject", null, 0);
            IAcfResource resource = model.Resources[0];
            Console.WriteLine("Resource " + resource.FullName);

            IXMSConfigurationUC editor = OpenEditor(shell, connect, resource);
            IXMSConfig config = editor.Config;
            config.IXMSGeneralConfig.EthenetPort.IpAddress = "127.0.0.1";
            config.IXMSGeneralConfig.EthenetPort.Dnp3 = true;
            config.IXMSGeneralConfig.EthenetPort.Dnp3Type = IXMSDNP3Type.EthernetTCP;
            config.IXMSDNP3OutstationConfig.OutstationEnabled = true;
            config.IXMSDNP3OutstationConfig.OutstationItems.Add(new IXMSDNP3OutstationMapItem
            {
                DNPGroup = 30, DNPVariation = 2, DNPIndexStart = 0, DNPIndexCount = 1, Size = 2,
                Tagname = "TankLevel"
            });
            editor.RefreshFormFromConfig();
            editor.AcceptEdits();
            Console.WriteLine("Edited: Ethernet DNP3 " + config.IXMSGeneralConfig.EthenetPort.Dnp3 + ", points " + config.IXMSDNP3OutstationConfig.OutstationItems.Count);

            IAcfProjectEvents(model).Raise("ProjectSaved", model.Projects[0]);
            string saved = Path.Combine(ResourceFolder(resource), "IXMSConfiguration.xms");
            Console.WriteLine("Saved " + saved + ": " + File.Exists(saved));

            shell.RaiseSolutionEvent("OnAfterCloseSolution", new object[] { null });
            editor = OpenEditor(shell, connect, resource);
            IXMSEthernetPort port = editor.Config.IXMSGeneralConfig.EthenetPort;
            IXMSDNP3OutstationMapItem point = editor.Config.IXMSDNP3OutstationConfig.OutstationItems.FirstOrDefault();
            Console.WriteLine("Loaded again: Ethernet " + port.IpAddress + " DNP3 " + port.Dnp3 + " (" + port.Dnp3Type + "), point " +
                (point == null ? "none" : "G" + point.DNPGroup + "V" + point.DNPVariation + " index " + point.DNPIndexStart + " -> " + point.Tagname));

            var task = new ixmeRex.PostCompileTask { ProjectDir = model.Projects[0].ProjectFolder + "\\" + model.Projects[0].CamProject.Name };
            bool ok = task.Execute();
            foreach (string line in model.CompilerLog) Console.WriteLine("Compiler: " + line);
            string download = Directory.GetFiles(model.Projects[0].ProjectFolder, "TELVOTOR.cfg", SearchOption.AllDirectories).FirstOrDefault();
            Console.WriteLine("Post-compile task: " + (ok ? "succeeded" : "failed") + "; module file " +
                (download == null ? "missing" : download + ", " + new FileInfo(download).Length + " bytes"));
            return ok && point != null && download != null;
        }

        private static IXMSConfigurationUC OpenEditor(Shell shell, ixmeRex.Connect connect, IAcfResource resource)
        {
            shell.Selection.Clear();
            shell.Selection.Add(resource);
            object varIn = null, varOut = null;
            bool handled = false;
            connect.Exec(ConfigureCommand, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            return (IXMSConfigurationUC)shell.ToolWindows[EditorCaption];
        }

        private static StandIn IAcfProjectEvents(Model model)
        {
            return StandIn.Of(model.Projects[0]);
        }

        private static string ResourceFolder(IAcfResource resource)
        {
            return ((ZalveLia.Acf.Core.Authoring.IAcfFileSystemBound)resource).GetFileSystemPath(ZalveLia.Acf.Core.Authoring.AcfFileSystemBindingKind.Build).FullName;
        }
    }
}
