using System.Collections.Generic;
using System.Linq;
using LORLEVEX.OperationComponents;
using LORLEVEX.Utilities;
using Xunit;

namespace DriveOperations.Tests
{
    public class MergeDifferencesRegressionTests
    {
        [Fact]
        public void UncheckingTheDeviceHeaderClearsTheDeviceColumn()
        {
            var project = new Dictionary<string, int> { { "Accel Time", 100 }, { "Decel Time", 100 } };
            var device = new Dictionary<string, int> { { "Accel Time", 200 }, { "Decel Time", 250 } };
            var rows = project.Keys.Select(n => (IDifferenceSelection)new SettingDifference("Parameters", n, project, device)).ToList();
            var merge = new MergeDifferencesViewModel(new List<IPortDifference> { new PortDifference("Drive", 0, rows) },
                Result.GetSuccessResult) { OperationName = OperationAttributes.Synchronize };

            merge.AllPhysicalChecked = true;
            merge.AllPhysicalChecked = false;

            Assert.All(rows, r => Assert.False(r.DeviceSelected));
            Assert.False(merge.AllPhysicalChecked);
            Assert.False(merge.ContinueEnabled);
        }
    }
}
