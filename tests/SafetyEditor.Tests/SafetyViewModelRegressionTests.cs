using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.ViewModel;
using Xunit;

namespace SafetyEditor.Tests
{
    /// <summary>
    /// Faults found in the safety logic editor's view models (113) that a run can show without WPF.
    /// </summary>
    public class SafetyViewModelRegressionTests
    {
        [Fact]
        public void Feedback_ReuseFormServingAHighSof_BecomesAStandardFormWithoutABogusFourthInput()
        {
            // Reuse form with inputs 5 and 6 serving SOF 9: bit 1 of the mask's high byte (Param1).
            var reuse = new FeedbackReuseConfig();
            reuse.ConvertParams(new SMFParams { Type = ConstDefines.FeedbackTypeId, Param4 = 5, Param3 = 6, Param0 = 9 });

            var standard = new FeedbackStandardConfig();
            standard.ConvertParams(reuse.GetConfigData());

            Assert.True(standard.ContainSofConfig(9));
            Assert.Equal(new byte?[] { 5, 6 }, standard.GetInputsConfigs());
            Assert.Equal(0, standard.GetConfigData().Param1);
        }
    }
}
