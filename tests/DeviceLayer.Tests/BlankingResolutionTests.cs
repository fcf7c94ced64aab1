using NORSAREX.Device.Interfaces;
using NORSAREX.Enums;
using NORSAREX.Utilities;
using Xunit;

namespace DeviceLayer.Tests
{
    public class BlankingResolutionTests
    {
        [Fact]
        public void FixedZoneBesidePureZonesCountsAsFixedNextToFixed()
        {
            // The pure zones around lenses 10-14 add nothing to the fixed zone's type:
            // (2 + 1 beam tolerance) pitches of 9.422 mm plus one 3.91 mm lens.
            var zone = new BlankingZoneInfo(0, BlankingEnum.Fixed, 10, 14, 1, 0, null);
            Assert.Equal(32.176m, BlankingReducedResolutionUtilities.CalculationResultingResolution(
                HwResolution.Finger, true, false, false, 1, 40, zone));
        }

        [Fact]
        public void ZonesFillingTheCurtainAreNotPairedWithAnEmptyPureZone()
        {
            // Two dual zone muting zones cover lenses 1-40, so no pure zone follows them:
            // one pitch of 9.422 mm plus one 3.91 mm lens.
            var first = new BlankingZoneInfo(0, BlankingEnum.DualZoneMuting, 1, 20, 0, 0, null);
            var second = new BlankingZoneInfo(1, BlankingEnum.DualZoneMuting, 21, 40, 0, 0, null);
            Assert.Equal(13.332m, BlankingReducedResolutionUtilities.CalculationResultingResolution(
                HwResolution.Finger, false, false, true, 1, 40, first, second));
        }

        [Fact]
        public void WithoutBlankingTheResolutionIsNotReduced()
        {
            Assert.Equal(0m, BlankingReducedResolutionUtilities.CalculationResultingResolution(HwResolution.Finger, false, false, false));
            Assert.Equal(41.598m, BlankingReducedResolutionUtilities.CalculationResultingResolution(HwResolution.Finger, true, false, false));
        }
    }
}
