using System;
using Microsoft.Win32;
using SELDALOR.ShellInterop;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using Xunit;

namespace QuickStart.Tests
{
    /// <summary>
    /// The recent connections that 020's MRUItemsUtil keeps per network edition (199's Discover and
    /// 074's connect add to them): newest first, no repeats, one list per edition.
    /// </summary>
    public class RecentConnectionsTests : IDisposable
    {
        private const string ClassicKey = @"SOFTWARE\TorvaZa\CCW\MRU";
        private const string EnterpriseKey = @"SOFTWARE\TorvaZa\CCW\MRU_FTL";

        public RecentConnectionsTests()
        {
            Dispose();
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(ClassicKey, false);
            Registry.CurrentUser.DeleteSubKeyTree(EnterpriseKey, false);
            PreferencesRSLinxEdition.SetCurrentRSLinxEdition(RSLinxEdition.RSLC);
        }

        [Fact]
        public void EachEditionKeepsItsOwnNewestFirstList()
        {
            PreferencesRSLinxEdition.SetCurrentRSLinxEdition(RSLinxEdition.RSLC);
            MRUItemsUtil.AddToRecentConnectionsList(@"AB_ETH-1\PLC1");
            MRUItemsUtil.AddToRecentConnectionsList(@"AB_ETH-1\PLC2");
            MRUItemsUtil.AddToRecentConnectionsList(@"AB_ETH-1\PLC1");

            Assert.Equal(new[] { @"AB_ETH-1\PLC1", @"AB_ETH-1\PLC2" }, MRUItemsUtil.GetRecentConnections());

            PreferencesRSLinxEdition.SetCurrentRSLinxEdition(RSLinxEdition.FTL);
            Assert.Empty(MRUItemsUtil.GetRecentConnections());
        }
    }
}
