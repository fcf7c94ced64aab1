using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities;
using Xunit;

namespace DriveModel.Tests
{
    /// <summary>
    /// Parameter values and language items of the DSI drive model (277).
    /// </summary>
    public class DsiParametersRegressionTests
    {
        [Fact]
        public void ATwoDecimalDisplayValueUnscalesToItsOwnRawValue()
        {
            // 0.29 * 100 is 28.999999999999996 in binary floating point.
            var scaled = new DsiScaledValue(0.29, DsiParameterType.UnsignedShort, 100);

            Assert.True(scaled.TryUnscaleValue(1, 1, 100, 0, out DsiInternalValue raw).IsSuccess());

            Assert.Equal(29, raw.Value);
        }

        [Fact]
        public void AnEnumeratedLanguageItemHashesLikeItsCopy()
        {
            var item = new ParametersLanguageItemEnumData { Name = "Mode" };
            item.Enumerations.Add(0, "Off");
            item.Enumerations.Add(1, "On");

            var copy = (ParametersLanguageItemEnumData)item.CloneUnfrozen();

            Assert.Equal(item.GetHashCode(), copy.GetHashCode());
        }
    }
}
