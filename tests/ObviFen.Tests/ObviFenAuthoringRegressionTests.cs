using System.Drawing;
using System.Reflection;
using Softing.OPCToolbox;
using Xunit;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.CrossReference;
using ZalveLia.ObviFen.DeviceManagement;

namespace ObviFen.Tests
{
    public class ObviFenAuthoringRegressionTests
    {
        // A reference position written as "line,column" puts the line on Y and the column on X.
        [Fact]
        public void ReferencePositionIsReadAsLineThenColumn()
        {
            var info = new Isa5CrossReferenceInfo(null, null);
            typeof(Isa5CrossReferenceInfo).GetProperty("ReferenceText", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(info, "<FBD>,(Cfg,Res,Prog):(12,5)");

            Assert.Null(info.ReferencePou);
            Assert.Equal(new Point(5, 12), info.LocationCoordinate);
        }

        // A WORD value above 255 is written as a 16-bit value.
        [Fact]
        public void WordValueAboveByteRangeIsConverted()
        {
            var convert = typeof(Isa5MonitoringSubscription).GetMethod("Convert", BindingFlags.NonPublic | BindingFlags.Static);

            var value = (ValueQT)convert.Invoke(null, new object[] { "1000", AcfStandardDataType.Word });

            Assert.Equal((ushort)1000, value.Data);
        }
    }
}
