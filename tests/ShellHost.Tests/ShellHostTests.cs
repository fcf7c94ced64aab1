using System;
using System.IO;
using System.Linq;
using Xunit;

// The tests play one shell in the process and read its console: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShellHost.Tests
{
    public class ShellHostTests
    {
        /// <summary>
        /// The shell host sites the user manual package with its provider, finds the command the
        /// package registered, and a click on it opens the manual window.
        /// </summary>
        [Fact]
        public void SitedPackageRunsItsMenuCommand()
        {
            int result;
            string text = Run(out result, "SELDALORUserManual.dll", "CmdidDeviceManual");
            Assert.Equal(0, result);
            Assert.Contains("sited: SetSite returned 0", text);
            Assert.Contains("dd923f9e-f736-4500-ac0b-304b37b6db99 256 0x0100 CmdidDeviceManual", text);
            Assert.Contains("run CmdidDeviceManual: enabled", text);
            Assert.Contains("window opened: ManualForm \"User Manuals\"", text);
        }

        /// <summary>
        /// A command that opens a tool window: the shell creates the window's frame, the package
        /// subscribes to its events, and the frame shows the pane in a window of the pane's caption.
        /// </summary>
        [Fact]
        public void ToolWindowCommandShowsItsPane()
        {
            int result;
            string text = Run(out result, "SELDALORGUIAction.dll", "CmdIdAction");
            Assert.Contains("shell: IVsWindowFrame2.Advise()", text);
            Assert.Contains("window opened: Form \"Actions\"", text);
        }

        /// <summary>
        /// The ACF package and a package that uses its services, loaded after it: the device manager
        /// registers its node styles with the ACF style manager as it initializes.
        /// </summary>
        [Fact]
        public void PackageSitesWithTheServicesOfTheAcfPackage()
        {
            int result;
            string text = Run(out result, "205_ZalveLiaAcf.dll", "SELDALOR.DeviceManager.dll");
            Assert.Equal(0, result);
            Assert.Contains("service registered: ZalveLia.Acf.Core.Authoring.IAcfStyleManager", text);
            Assert.Matches(@"package: SELDALOR\.DeviceManager\.SeldaLorDeviceManagerPackage\n(  .*\n)*sited: SetSite returned 0", text.Replace("\r", ""));
        }

        private static string Run(out int result, params string[] args)
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                result = ShellHostExample.Program.Main(args.Select(a => a.EndsWith(".dll") ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, a) : a).ToArray());
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
