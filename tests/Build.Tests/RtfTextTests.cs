using ZalveLia.Workbench.RtfText;
using Xunit;

namespace Build.Tests
{
    public class RtfTextTests
    {
        [Fact]
        public void PlainTextIsShownAsRtfAndEditsReachTheOwner()
        {
            string owner = "first line";
            var text = new RtfText(owner, s => owner = s);

            Assert.StartsWith(@"{\rtf", text.RtfTextString);
            Assert.Contains("first line", text.RtfTextString);

            var rtf = RtfText.ConvertToRtf("edited");
            text.Text = rtf;
            Assert.Equal(rtf, owner);
            Assert.Same(rtf, text.RtfTextString);
        }
    }
}
