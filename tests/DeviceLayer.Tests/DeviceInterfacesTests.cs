using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.WpfBase;
using System.Xml.Linq;
using TORLELIX.DeviceDataManager.CIPParser;
using TORLELIX.ModelInterface.Common;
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

        // A CIP file description (class 0x37) with a minimum and a maximum but no fixed size is sent with its packet length.
        [Fact]
        public void CipFileWithoutAFixedSizeGivesItsPacketLengthAsItsSize()
        {
            var file = (ICIPFile)ConfigObjectFactory.CreateConfigObject(new XElement("CIPObject",
                new XElement("ClassCode", "0x37"),
                new XElement("DataContent", new XAttribute("MinDataSize", "1"), new XAttribute("MaxDataSize", "8"),
                    new XElement("CIPField", new XAttribute("Name", "Mode"), new XAttribute("Offset", "0"), new XAttribute("DataType", "WORD")))));

            Assert.Equal(2u, file.FileSize);
        }
    }
}
