using System;
using System.IO;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using Xunit;

namespace InstructionLibrary.Tests
{
    /// <summary>
    /// The name that the new-project dialog (339's CreateProjectViewModel) proposes: the first
    /// "ProjectN" with no folder at the location (020's SolutionItemsUtil).
    /// </summary>
    public class NewProjectNameTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "NewProjectTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        [Fact]
        public void ProposedNameIsTheFirstFreeProjectFolder()
        {
            Directory.CreateDirectory(root);
            Assert.Equal("Project1", SolutionItemsUtil.GetLatestProjectFolder(root));

            Directory.CreateDirectory(Path.Combine(root, "Project1"));
            Directory.CreateDirectory(Path.Combine(root, "Project3"));
            File.WriteAllText(Path.Combine(root, "Project2"), "a file, not a folder");
            Assert.Equal("Project2", SolutionItemsUtil.GetLatestProjectFolder(root));
        }
    }
}
