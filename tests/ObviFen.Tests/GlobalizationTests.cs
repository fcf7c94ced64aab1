using Xunit;
using ZalveLia.ObviFen.Globalization;

namespace ObviFen.Tests
{
    public class GlobalizationTests
    {
        // The resource class reads the part's own texts; Isa5Globalization prefers the alternate
        // resource assembly that ZalveLia.ObviFen.Globalization.dll.config names (this test
        // assembly, which translates one text) and falls back to the own text for the others.
        [Fact]
        public void TextsComeFromTheAlternateAssemblyWhereItHasThemElseFromThePart()
        {
            Assert.Equal("Already running", DeviceManagement.AlreadyRunning);
            Assert.Equal("Downloading file {0} ...", DeviceManagement.DownloadingFile);

            Assert.Equal("Déjà en cours", Isa5Globalization.GetResourceString(typeof(DeviceManagement), "AlreadyRunning"));
            Assert.Equal("Downloading file {0} ...", Isa5Globalization.GetResourceString(typeof(DeviceManagement), "DownloadingFile"));
        }
    }
}
