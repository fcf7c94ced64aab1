using System.ComponentModel;
using SELDALOR.ShellInterop;
using Xunit;

public class PreferencesGridRegressionTests
{
    [Fact]
    public void PreferencesPropertyWithoutResourceKeysShowsItsOwnName()
    {
        var graphics = new LocalizedPropertyDescriptor(TypeDescriptor.GetProperties(typeof(CCWPreferencesDialog))["ShowDeviceGraphics"]);
        Assert.Equal("ShowDeviceGraphics", graphics.DisplayName);
    }
}
