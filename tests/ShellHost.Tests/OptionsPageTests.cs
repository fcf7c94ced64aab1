using System;
using System.IO;
using Xunit;

namespace ShellHost.Tests
{
    public class OptionsPageTests
    {
        /// <summary>
        /// The block library package reads its registered options page through the automation object
        /// while it initializes: the shell finds the page and the package creates it, so the package sites
        /// and registers its tool window command.
        /// </summary>
        [Fact]
        public void PackageSitesReadingItsOptionsPage()
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, ShellHostExample.Program.Main(new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalveLiaWorkbenchBlockLibrary.dll") }));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("sited: SetSite returned 0", output.ToString());
            Assert.Contains("f7e77441-beb4-479b-958a-228c26c02568 257 0x0101 CmdidBlockLibrary", output.ToString());
        }
    }
}
