using System;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Utilities;

namespace ObviFen.Tests
{
    public class ObviFenDeviceManagementRegressionTests
    {
        // Dimension text whose closing bracket is missing is refused instead of adding ranges
        // without end.
        [Fact]
        public void DimensionTextWithoutClosingBracketIsRefused()
        {
            var parse = Task.Run(() => Assert.Throws<ArgumentException>(() => DimensionParserUtilities.ParseDimensions("[0..3,1..12")));

            Assert.True(parse.Wait(2000));
        }

        // A resource's modification date is counted from the given date, not from the present.
        [Fact]
        public void LastModifDateIsTakenFromTheGivenDate()
        {
            Assert.Equal(946684800, ProjectStructure.ResourcesRow.ToLastModifDate(new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)));
        }

        // A target interrupt whose target key is not in the target table reports no target.
        [Fact]
        public void InterruptOfAnUnknownTargetHasNoTarget()
        {
            var data = new ProjectStructure();
            var row = data.Interrupt.NewInterruptRow();
            row.RefTarget = 99;
            var interrupt = (Isa5TargetInterrupt)row.GetType().GetMethod("GetWrapper", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(row, null);

            Assert.Null(interrupt.Target);
        }

        // A resource id is bound past a resource row that is deleted but not yet accepted.
        [Fact]
        public void ResourceIdIsFoundPastADeletedRow()
        {
            var data = new ProjectStructure();
            data.EnforceConstraints = false;
            var deleted = data.Resources.NewResourcesRow();
            deleted.RefResource = 1;
            data.Resources.Rows.Add(deleted);
            var kept = data.Resources.NewResourcesRow();
            kept.RefResource = 2;
            data.Resources.Rows.Add(kept);
            data.AcceptChanges();
            deleted.Delete();

            var findRow = typeof(Isa5ResourcePersistId).GetMethod("FindRow", BindingFlags.NonPublic | BindingFlags.Instance);

            Assert.Same(kept, findRow.Invoke(new Isa5ResourcePersistId(2), new object[] { data, 2 }));
        }
    }
}
