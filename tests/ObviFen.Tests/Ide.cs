using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using LogicEngineStandIn;
using ZalveLia.Acf.Core.Shell;

namespace ObviFen.Tests
{
    /// <summary>
    /// The IDE as the shell runs it: the shell example sites the packages given, in that order, with a
    /// new controller project open in a folder of its own, and the job runs once all are sited,
    /// before the shell closes them again. The shell notes the windows that a job opens (a message
    /// box with its text) and closes them, as a user would.
    /// </summary>
    internal static class Ide
    {
        public const string AcfPackage = "205_ZalveLiaAcf.dll";
        public const string ObviFenPackage = "ZalveLiaObviFenVsxStandard.dll";

        /// <summary>What the shell printed during the last run.</summary>
        public static string Shell { get; private set; }

        public static T Run<T>(Func<string, T> job, params string[] packages)
        {
            string folder = Path.Combine(Path.GetTempPath(), "obvifen-ide-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string current = Environment.CurrentDirectory;
            TextWriter console = Console.Out;
            var shell = new StringWriter();
            T result = default(T);
            ExceptionDispatchInfo stop = null;
            bool ran = false;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    if (ran || HostShell.Instance.Packages.Count < packages.Length)
                        return;
                    ran = true;
                    try { result = job(Path.Combine(folder, "Project1")); }
                    catch (Exception x) { stop = ExceptionDispatchInfo.Capture(x); }
                };
                timer.Start();
                Environment.CurrentDirectory = folder;
                Console.SetOut(shell);
                try
                {
                    ShellHostExample.Program.Main(packages.Select(p => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, p))
                        .Concat(new[] { "--project=2080-LC50-24QWB" }).ToArray());
                }
                finally
                {
                    Console.SetOut(console);
                    Shell = shell.ToString();
                    Environment.CurrentDirectory = current;
                    Directory.Delete(folder, true);
                    // The shell has closed its packages; as at a new start, there is no ACF shell.
                    typeof(AcfShell).GetField("_shell", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
            }
            if (!ran)
                throw new InvalidOperationException("the packages were not sited:\n" + shell);
            stop?.Throw();
            return result;
        }
    }
}
