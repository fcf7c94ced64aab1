using System;
using SELDALOR.AutomationInterface;
using SELDALOR.AutomationInterface.Drive.Types;
using Xunit;

namespace AutomationInterface.Tests
{
    [Collection("AIFactory")]
    public class DriveSolutionTests
    {
        private readonly CcwInstallation installation_;

        public DriveSolutionTests(CcwInstallation installation)
        {
            installation_ = installation;
        }

        [Fact]
        public void CreateDriveProject_NamesEveryIdNotInTheDriveCatalogAndCreatesNothing()
        {
            using (var solution = AIFactory.Instance.CreateCcwSolution("Drives", installation_.Root))
            {
                // The relay is in the solution's catalog, but as a safety device: only drive entries count.
                var ex = Assert.Throws<InvalidOperationException>(() => solution.CreateDriveProject(new[] { "X", "440C-CR30-22BBB", "X" }));

                Assert.Equal("Invalid Catalog Id(s): X,440C-CR30-22BBB,X", ex.Message);
                Assert.Empty(solution.Projects);
                Assert.Null(solution.GetDriveProject());
            }
        }
    }
}
