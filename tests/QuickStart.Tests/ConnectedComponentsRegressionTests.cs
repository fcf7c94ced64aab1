using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using Xunit;

namespace QuickStart.Tests
{
    /// <summary>
    /// 020's MathUtils.RoundToSingle keeps seven significant digits, also below 0.1.
    /// </summary>
    public class ConnectedComponentsRegressionTests
    {
        [Fact]
        public void RoundToSingleKeepsSevenSignificantDigitsOfSmallValues()
        {
            Assert.Equal(0.0001234568f, MathUtils.RoundToSingle(0.00012345678));
            Assert.Equal(0.0001234568f, MathUtils.RoundToSingle(0.00012345678, MathUtils.RoundingType.Up));
        }
    }
}
