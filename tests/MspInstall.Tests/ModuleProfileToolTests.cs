using ModuleProfileTool;
using Xunit;

namespace MspInstall.Tests
{
    public class ModuleProfileToolTests
    {
        [Fact]
        public void ModuleSeries_IsReadFromTheLowFiveBitsOfTheRevision()
        {
            // The profile's series letter shown when a package is viewed or imported.
            Assert.Equal("D", new ModuleProfileDataModel { ModuleRevision = 0x4C23 }.ModuleSeries);
            Assert.Equal("AA", new ModuleProfileDataModel { ModuleRevision = 26 }.ModuleSeries);
        }
    }
}
