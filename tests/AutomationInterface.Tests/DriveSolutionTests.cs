using System;
using System.Collections.Generic;
using SELDALOR.AutomationInterface.Drive.Types;
using SELDALOR.AutomationInterface.Drive.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.Interfaces;
using Xunit;

namespace AutomationInterface.Tests
{
    public class DriveSolutionTests
    {
        [Fact]
        public void CreateDriveProject_AddsTheCatalogEntriesAndReturnsTheDriveProject()
        {
            var solution = new Solution("PowerFlex 525", "PowerFlex 755");

            var project = solution.CreateDriveProject(new[] { "PowerFlex 755" });

            Assert.Same(project, solution.GetDriveProject());
            Assert.Equal("PowerFlex 755", Assert.Single(project.CatalogList).CatalogId);
        }

        [Fact]
        public void CreateDriveProject_NamesEveryUnknownIdAndCreatesNothing()
        {
            var solution = new Solution("PowerFlex 525");

            var ex = Assert.Throws<InvalidOperationException>(() => solution.CreateDriveProject(new[] { "X", "PowerFlex 525", "powerflex 525" }));

            Assert.Equal("Invalid Catalog Id(s): X,powerflex 525", ex.Message);
            Assert.Empty(solution.Projects);
        }

        // The automation interface's solution and drive project factory, reduced to what the drive extension calls.
        private sealed class Solution : ICcwSolution, IDeviceCatalogProvider
        {
            private readonly List<IDeviceData> _catalog = new List<IDeviceData>();

            public Solution(params string[] catalogIds)
            {
                foreach (var id in catalogIds) _catalog.Add(new Drive(id));
            }

            public IList<CcwProjectBase> Projects { get; } = new List<CcwProjectBase>();
            public IDeviceCatalogProvider DeviceCatalogProvider => this;
            public string SolutionName => "Test";
            public string SolutionPath => string.Empty;
            public event EventHandler Closing { add { } remove { } }
            public void Close() { }
            public void Save() { }
            public void Dispose() { }

            public IEnumerable<T> GetDeviceDetailsOfType<T>() where T : IDeviceData
            {
                foreach (var data in _catalog) if (data is T) yield return (T)data;
            }

            public CcwProjectBase CreateCcwProject(IDeviceData catalogData)
            {
                var project = new DriveProject(this);
                project.Drives.Add((IDriveData)catalogData);
                Projects.Add(project);
                return project;
            }
        }

        private sealed class Drive : DeviceData, IDriveData
        {
            public Drive(string catalogId) : base("Drives", catalogId) { }
        }

        private sealed class DriveProject : CcwProjectBase, ICcwDriveProject
        {
            public DriveProject(ICcwSolution solution) : base(solution, Guid.NewGuid()) { }
            public List<IDriveData> Drives { get; } = new List<IDriveData>();
            public IEnumerable<IDriveData> CatalogList => Drives;
            public override string ProjectName { get; set; }
            public override string ProjectFolderName { get; set; }
            public override string ProjectFileName { get; set; }
            public override void Save() { }
        }
    }
}
