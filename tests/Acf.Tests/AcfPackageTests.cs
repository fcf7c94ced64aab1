using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.ProjectType.TreeNodes;

namespace Acf.Tests
{
    public class AcfPackageTests
    {
        [Fact]
        public void SolutionTreeFoldersShowTheirCaptions()
        {
            Assert.Equal("Programs", new NodePrograms().Caption);
            Assert.Equal("Data Types", new NodeDataTypes().Caption);
            Assert.Equal("DataTypes", new NodeDataTypes().UniqueId);
        }

        [Fact]
        public void PropertyTextsAreLookedUpInTheNamedResourcesAndFallBackToTheKey()
        {
            var known = new SRAcf.DisplayNameAttribute(typeof(ZalveLia.Acf.Globalization.Vsx), "SolutionExplorerNodeCaptionFunctions");
            var unknown = new SRAcf.CategoryAttribute(typeof(ZalveLia.Acf.Globalization.Vsx), "NoSuchKey");
            Assert.Equal("Functions", known.DisplayName);
            Assert.Equal("NoSuchKey", unknown.Category);
        }
    }
}
