using SELDALOR.CCWClipboard;
using Xunit;

namespace Build.Tests
{
    public class ClipboardRegressionTests
    {
        [Fact]
        public void PastedGraphicRungWithAQuotedStringKeepsItsOtherParameters()
        {
            var convertor = new LogixDesignerGraphicClipboardConvertor();

            var text = convertor.ConvertAccordingToTheme(Common.CcwTheme, "XIC(a)MOV(\"ab\",b)OTE(c);");

            Assert.Equal("XIC a MOV ab b OTE c", text);
        }
    }
}
