// Example of the workbench shell's part (the shell itself is not rebuilt): it opens the project
// described in a model file, loads an add-in or package as the shell does (OnConnection with the
// shell's automation object, or a package sited in the shell), and runs one of their jobs:
//   AddinHostExample.exe build  [model.xml]   the iXC2 add-in's post-compile Modbus mapping check
//                                             (Rtu.xml beside the program; the others take Plant.xml)
//   AddinHostExample.exe module [model.xml]   the iXMS add-in: edit, save and reload a module
//                                             configuration, then its post-compile task
//   AddinHostExample.exe port   [model.xml]   the custom file port: export a project's file and
//                                             import it into a second project
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Extensibility;

namespace AddinHostExample
{
    public static partial class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string job = args.Length > 0 ? args[0] : "build";
            string modelFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, job == "build" ? "Rtu.xml" : "Plant.xml");
            Trace.Listeners.Add(new ConsoleTraceListener());
            var model = new Model(modelFile);
            var shell = new Shell(model.Solution);
            switch (job)
            {
                case "build": return Build(shell, model) ? 0 : 1;
                case "module": return Module(shell, model) ? 0 : 1;
                case "port": return Port(shell, model, args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "Plant-export.xml")) ? 0 : 1;
                default:
                    Console.WriteLine("Jobs: build | module | port");
                    return 2;
            }
        }

        /// <summary>Loads an add-in after the shell has started, as the add-in manager does.</summary>
        public static T Connect<T>(Shell shell) where T : IDTExtensibility2, new()
        {
            var addin = new T();
            Array custom = new object[0];
            addin.OnConnection(shell.Dte, ext_ConnectMode.ext_cm_AfterStartup, shell.AddIn, ref custom);
            return addin;
        }

        /// <summary>The iXC2 build: the add-in is loaded, then its post-compile task runs.</summary>
        public static bool Build(Shell shell, Model model)
        {
            Connect<iXC2Addin.Connect>(shell);
            var task = new iXC2Addin.PostCompileTask { ProjectDir = model.Projects[0].ProjectFolder };
            bool ok = task.Execute();
            Console.WriteLine(ok ? "Build succeeded." : "Build FAILED.");
            return ok;
        }
    }
}
