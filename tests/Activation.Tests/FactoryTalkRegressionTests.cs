using NUnit.Framework;
using TorvaZa.FactoryTalk.FTACommon;

namespace Activation.Tests
{
    [TestFixture]
    public class FactoryTalkRegressionTests
    {
        /// <summary>Only the order of the selected local folders changes, which needs no restart.</summary>
        [Test]
        public void ReorderingLocalFoldersNeedsNoServerRestart()
        {
            PathList current = new PathList();
            current.Add(new PathElementLocal(@"C:\Activations\A", true), new PathElementLocal(@"C:\Activations\B", true));
            PathList proposed = new PathList();
            proposed.Add(new PathElementLocal(@"C:\Activations\B", true), new PathElementLocal(@"C:\Activations\A", true));

            Assert.IsFalse(current.WouldRequireServerRestart(proposed));
        }
    }
}
