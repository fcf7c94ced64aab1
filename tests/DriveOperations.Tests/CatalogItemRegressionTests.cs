using System.Globalization;
using SELDALOR.DeviceManager;
using Xunit;

namespace DriveOperations.Tests
{
    /// <summary>
    /// Checks of the device manager's (097) catalog items on plain input.
    /// </summary>
    public class CatalogItemRegressionTests
    {
        // A catalog item made without dictionaries, as its documentation allows: the Get methods
        // give their fallbacks (the name, or an empty string) instead of throwing.
        [Fact]
        public void ACatalogItemWithoutDictionariesGivesItsFallbacks()
        {
            var item = new DeviceCatalogItem("Drives", "Demo Drive", null, null, null, null, null, null);
            var culture = CultureInfo.GetCultureInfo("fr-CA");

            Assert.Equal("Demo Drive", item.GetDescription(culture));
            Assert.Equal(string.Empty, item.GetAdditionalDescription(culture));
            Assert.Equal(string.Empty, item.GetKeywords(culture));
        }
    }
}
