using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.WpfBase;
using Xunit;

namespace DeviceLayer.Tests
{
    public class DeviceInterfacesTests
    {
        [Fact]
        public void StickLensesCountSixteenPerFullUnitOfTheNamedResolution()
        {
            Assert.Equal(32, LcUtilities.GetStickLenses("0320", "Resolution30mm"));
            Assert.Equal(0, LcUtilities.GetStickLenses("0320", "not a resolution"));
            Assert.Throws<LcException>(() => LcUtilities.GetStickLenses("0320", "Finger"));
        }

        [Fact]
        public void DelegateCommandRunsOnlyWhenItsPredicateAllows()
        {
            object received = null;
            var command = new DelegateCommand(p => received = p, p => p is int);
            Assert.False(command.CanExecute("text"));
            Assert.True(command.CanExecute(5));
            command.Execute(5);
            Assert.Equal(5, received);
        }
    }
}
