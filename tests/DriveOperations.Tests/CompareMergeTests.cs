using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.OperationComponents;
using LORLEVEX.Utilities;
using Xunit;

namespace DriveOperations.Tests
{
    /// <summary>
    /// One setting of a port, compared between the project's and the device's configuration; the
    /// chosen side is copied onto the other.
    /// </summary>
    internal class SettingDifference : DifferenceSelection
    {
        private readonly Dictionary<string, int> m_project;
        private readonly Dictionary<string, int> m_device;
        private readonly string m_name;
        private readonly bool m_powerCycle;

        public SettingDifference(string title, string name, Dictionary<string, int> project, Dictionary<string, int> device,
            bool powerCycle = false, DeviceSources available = DeviceSources.ProjectAndDevice, DeviceSources selected = DeviceSources.NotSelected)
            : base(available, selected)
        {
            Title = title;
            m_name = name;
            m_project = project;
            m_device = device;
            m_powerCycle = powerCycle;
            IsEqual = project[name] == device[name];
        }

        public override bool DifferenceRequiresPowerCycle => m_powerCycle;

        public override void ApplySelection(TaskToken token)
        {
            if (DeviceSelected) m_project[m_name] = m_device[m_name];
            if (ProjectSelected) m_device[m_name] = m_project[m_name];
        }
    }

    public class CompareMergeTests
    {
        private readonly Dictionary<string, int> m_projectDrive = new Dictionary<string, int> { { "Accel Time", 100 }, { "Decel Time", 100 } };
        private readonly Dictionary<string, int> m_deviceDrive = new Dictionary<string, int> { { "Accel Time", 100 }, { "Decel Time", 250 } };
        private readonly Dictionary<string, int> m_projectCard = new Dictionary<string, int> { { "IP Address Cfg 1", 192 }, { "Comm Flt Action", 0 } };
        private readonly Dictionary<string, int> m_deviceCard = new Dictionary<string, int> { { "IP Address Cfg 1", 10 }, { "Comm Flt Action", 0 } };

        private List<IPortDifference> Differences()
        {
            IList<IDifferenceSelection> Rows(string title, Dictionary<string, int> project, Dictionary<string, int> device, bool powerCycle) =>
                project.Keys.Select(n => (IDifferenceSelection)new SettingDifference(title, n, project, device, powerCycle)).ToList();
            return new List<IPortDifference>
            {
                new PortDifference("Drive", 0, Rows("Parameters", m_projectDrive, m_deviceDrive, false)),
                new PortDifference("EtherNet/IP card", 4, Rows("Network", m_projectCard, m_deviceCard, true)),
            };
        }

        [Fact]
        public void Compare_ListsTheValuesChangedOnTheDevice()
        {
            var compare = new CompareViewModel(Differences());

            var unequal = compare.DifferencesList.SelectMany(p => p.DifferenceSelections.Where(s => !s.IsEqual).Select(s => p.Port + ":" + s.Title)).ToList();
            Assert.Equal(new[] { "0:Parameters", "4:Network" }, unequal);
            Assert.Equal(new[] { "All types", "Parameters", "Network" }, compare.CompareTypes);
            Assert.Equal(new[] { "All ports", "Port 0 - Drive", "Port 4 - EtherNet/IP card" }, compare.Ports.Select(p => p.Value));
            Assert.False(compare.HasAnyDifferences);
        }

        [Fact]
        public void CompareFilters_PortAndTypeNarrowTheList()
        {
            var compare = new CompareViewModel(Differences());

            compare.SelectedCompareType = "Network";
            Assert.Equal(new byte[] { 4 }, compare.DifferencesList.Select(p => p.Port));
            compare.SelectedPort = 0;
            Assert.False(compare.HasAnySelectedDifferences);
            compare.SelectedCompareType = "All types";
            Assert.Equal(2, compare.DifferencesList.Single().DifferenceSelections.Count);
        }

        [Fact]
        public void MergeOnConnect_ContinuesOnlyWhenEveryDifferenceIsResolved_AndAppliesTheChosenSide()
        {
            var differences = Differences();
            var merge = new MergeDifferencesViewModel(differences, Result.GetSuccessResult) { OperationName = OperationAttributes.Connect };
            var rows = merge.DifferenceSelections.Where(s => !s.IsEqual).ToList();
            Assert.False(merge.ContinueEnabled);

            rows[0].DeviceSelected = true;
            Assert.False(merge.ContinueEnabled);
            Assert.Null(merge.AllPhysicalChecked);
            rows[1].ProjectSelected = true;
            Assert.True(merge.ContinueEnabled);
            Assert.True(differences.IsPowerCycleRequired());

            merge.ContinueCommand.Execute(null);
            Assert.Equal(UserInput.Finish, merge.DesiredUserInput);
            foreach (var row in merge.DifferenceSelections) row.ApplySelection(null);
            Assert.Equal(250, m_projectDrive["Decel Time"]);
            Assert.Equal(192, m_deviceCard["IP Address Cfg 1"]);
        }

        [Fact]
        public void MergeOnUpload_PreselectsEveryUnequalDeviceValue()
        {
            var differences = Differences();
            var merge = new MergeDifferencesViewModel(differences, Result.GetSuccessResult) { OperationName = OperationAttributes.Upload };

            Assert.True(merge.AllPhysicalChecked);
            Assert.True(merge.ContinueEnabled);
            Assert.False(merge.ProjectAvailable);
            Assert.All(merge.DifferenceSelections, s => Assert.Equal(!s.IsEqual, s.DeviceSelected));
            Assert.False(differences.IsPowerCycleRequired());
        }

        [Fact]
        public void SelectAllProject_LeavesDisabledAndEqualRowsClear()
        {
            var disabled = new SettingDifference("Parameters", "Decel Time", m_projectDrive, m_deviceDrive, available: DeviceSources.Device);
            var open = new SettingDifference("Network", "IP Address Cfg 1", m_projectCard, m_deviceCard);
            var equal = new SettingDifference("Network", "Comm Flt Action", m_projectCard, m_deviceCard);
            var merge = new MergeDifferencesViewModel(new List<IPortDifference> { new PortDifference("Drive", 0, new IDifferenceSelection[] { disabled, open, equal }) },
                Result.GetSuccessResult) { OperationName = OperationAttributes.Synchronize };

            merge.AllProjectChecked = true;

            Assert.False(disabled.ProjectSelected);
            Assert.True(open.ProjectSelected);
            Assert.False(equal.ProjectSelected);
            Assert.True(merge.ContinueEnabled);
        }

        [Fact]
        public void DifferenceSelection_KeepsOneSideAndRejectsTwoDefaults()
        {
            var row = new SettingDifference("Parameters", "Decel Time", m_projectDrive, m_deviceDrive, selected: DeviceSources.Project);
            Assert.True(row.ProjectSelected);
            row.DeviceSelected = true;
            Assert.False(row.ProjectSelected);

            var deviceOnly = new SettingDifference("Parameters", "Decel Time", m_projectDrive, m_deviceDrive, available: DeviceSources.Device, selected: DeviceSources.Project);
            Assert.False(deviceOnly.ProjectSelected);
            Assert.False(deviceOnly.ProjectEnabled);

            Assert.Throws<ArgumentException>(() => new SettingDifference("Parameters", "Decel Time", m_projectDrive, m_deviceDrive, selected: DeviceSources.ProjectAndDevice));
        }
    }
}
