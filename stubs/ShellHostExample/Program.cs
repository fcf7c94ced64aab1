// Plays the development-environment shell for IDE packages, as the shell does when it loads them:
// its setup writes what the packages' registration attributes write (LocalRegistry), then it creates
// each package in the order given, sites it with the shell's service provider (LogicEngineStandIn's
// HostShell, with the stand-ins of Shell.cs for the services it doesn't hold, and the services the
// packages sited before it promoted), lets it initialize, lists the menu commands it registered and
// runs the commands named, as a menu click does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using LogicEngineStandIn;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ShellHostExample
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            List<string> files = args.TakeWhile(a => a.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)).ToList();
            if (files.Count == 0)
            {
                Console.WriteLine("usage: ShellHostExample.exe <assembly>... [--project=<controller>] [<package type>] [<command>...]");
                Console.WriteLine("  the packages are sited in the order given; each gets the services the ones before it promoted");
                Console.WriteLine("  --project: a new project for that controller is open (in the working folder)");
                Console.WriteLine("  a command is its name (as listed), its id (decimal or 0x...) or <guid>:<id>");
                return 2;
            }
            List<string> folders = files.Select(f => Path.GetDirectoryName(Path.GetFullPath(f))).Distinct().ToList();
            // The shell finds a package's assemblies beside it.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = folders.Select(f => Path.Combine(f, new AssemblyName(e.Name).Name + ".dll")).FirstOrDefault(File.Exists);
                return file != null ? Assembly.LoadFrom(file) : null;
            };
            return Run(files.Select(f => Assembly.LoadFrom(Path.GetFullPath(f))).ToList(), args.Skip(files.Count).ToList());
        }

        private static int Run(List<Assembly> assemblies, List<string> names)
        {
            string controller = names.FirstOrDefault(n => n.StartsWith("--project="));
            if (controller != null)
            {
                names.Remove(controller);
                string file = Path.Combine(Environment.CurrentDirectory, "Project1", "Project1.xml");
                HostShell.Instance.NewProject(file, controller.Substring("--project=".Length));
                Console.WriteLine("project open: " + file);
            }
            var types = new List<Type>();
            foreach (Assembly assembly in assemblies)
            {
                Type[] packages = Shell.Types(assembly).Where(t => Shell.Try(() => typeof(Package).IsAssignableFrom(t) && !t.IsAbstract)).ToArray();
                types.Add(packages.FirstOrDefault(t => names.Count > 0 && (t.Name == names[0] || t.FullName == names[0])) ?? packages.FirstOrDefault());
                if (types.Last() == null)
                {
                    Console.WriteLine("no package in " + assembly.Location);
                    return 1;
                }
            }
            if (names.Count > 0 && types.Any(t => t.Name == names[0] || t.FullName == names[0]))
                names.RemoveAt(0);
            var shell = new Shell();
            foreach (Type type in types)
                LocalRegistry.Register(type);
            int hr = 0;
            var sited = new List<Package>();
            foreach (Type type in types)
            {
                Console.WriteLine("package: " + type.FullName);
                try
                {
                    var package = (Package)Activator.CreateInstance(type);
                    shell.Site(package);
                    int result = ((IVsPackage)package).SetSite(HostShell.Instance);
                    Console.WriteLine("sited: SetSite returned " + result);
                    hr = hr != 0 ? hr : result;
                    sited.Add(package);
                }
                catch (Exception e)
                {
                    Console.WriteLine("not sited: " + Shell.Describe(e));
                    hr = hr != 0 ? hr : 1;
                }
                shell.Report();
            }
            shell.Start();
            var commands = new List<KeyValuePair<Assembly, MenuCommand>>();
            foreach (Package package in sited)
            {
                Assembly assembly = package.GetType().Assembly;
                List<MenuCommand> own = Commands(((IServiceProvider)package).GetService(typeof(IMenuCommandService)));
                Console.WriteLine("commands of {0}: {1}", package.GetType().Name, own.Count);
                foreach (MenuCommand command in own)
                    Console.WriteLine("  {0} {1} 0x{2:X4} {3}", command.CommandID.Guid, command.CommandID.ID, command.CommandID.ID, Name(assembly, command) ?? "");
                commands.AddRange(own.Select(c => new KeyValuePair<Assembly, MenuCommand>(assembly, c)));
            }
            foreach (string name in names)
            {
                MenuCommand command = commands.Where(c => Matches(c.Key, c.Value, name)).Select(c => c.Value).FirstOrDefault();
                if (command == null)
                {
                    Console.WriteLine("run " + name + ": no such command");
                    continue;
                }
                try
                {
                    int status = command.OleStatus; // the shell asks for the status before it shows the menu
                    Console.WriteLine("run {0}: {1}{2}", name, command.Enabled ? "enabled" : "disabled: the shell doesn't run it", command.Visible ? "" : ", hidden");
                    if (command.Enabled)
                        command.Invoke();
                }
                catch (Exception e)
                {
                    Console.WriteLine("  stops: " + Shell.Describe(e));
                }
                shell.Report();
            }
            shell.Close();
            return hr;
        }

        /// <summary>The commands that the menu command service holds, read from its tables.</summary>
        private static List<MenuCommand> Commands(object service)
        {
            var commands = new List<MenuCommand>();
            for (Type t = service?.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.GetValue(service) is IDictionary table)
                        foreach (object value in table.Values)
                            foreach (object item in value as IEnumerable ?? new[] { value })
                                if (item is MenuCommand command && !commands.Contains(command))
                                    commands.Add(command);
            return commands;
        }

        /// <summary>The command's text, else its name among the shell's standard commands, else the name of the constant that holds its id in the package's assembly.</summary>
        private static string Name(Assembly assembly, MenuCommand command)
        {
            string text = (command as OleMenuCommand)?.Text;
            if (!string.IsNullOrEmpty(text))
                return text;
            if (command.CommandID.Guid == typeof(Microsoft.VisualStudio.VSConstants.VSStd97CmdID).GUID) // the shell's standard commands
                return ((Microsoft.VisualStudio.VSConstants.VSStd97CmdID)command.CommandID.ID).ToString();
            return (from t in Shell.Types(assembly)
                    from f in Shell.Try(() => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) ?? new FieldInfo[0]
                    where f.IsLiteral && (f.FieldType == typeof(int) || f.FieldType == typeof(uint))
                        && Convert.ToInt64(f.GetRawConstantValue()) == command.CommandID.ID
                        && (t.Name + f.Name).IndexOf("cmd", StringComparison.OrdinalIgnoreCase) >= 0
                    select f.Name).FirstOrDefault();
        }

        private static bool Matches(Assembly assembly, MenuCommand command, string name)
        {
            string[] parts = name.Split(':');
            string id = parts[parts.Length - 1];
            if (parts.Length == 2 && new Guid(parts[0]) != command.CommandID.Guid)
                return false;
            if (id.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return Convert.ToInt32(id.Substring(2), 16) == command.CommandID.ID;
            int number;
            return int.TryParse(id, out number) ? number == command.CommandID.ID : string.Equals(Name(assembly, command), id, StringComparison.OrdinalIgnoreCase);
        }
    }
}
