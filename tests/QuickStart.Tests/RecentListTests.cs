using System;
using System.Linq;
using LORLEVEX.Utilities;
using Microsoft.Win32;
using Xunit;

namespace QuickStart.Tests
{
    /// <summary>
    /// The registry-backed recent list behind the start page's recent projects and the recent
    /// connections (020's MRUItemsUtil keeps its lists in MruList, under HKCU).
    /// </summary>
    public class RecentListTests : IDisposable
    {
        private readonly string key = @"SOFTWARE\QuickStartTests\MRU_" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
        }

        [Fact]
        public void NewestFirstWithoutRepeatsAndCapped()
        {
            var list = new MruList(key, 3);
            foreach (var path in new[] { "a.ccwsln", "b.ccwsln", "c.ccwsln", "a.ccwsln", "d.ccwsln" })
            {
                list.Add(path);
            }

            Assert.Equal(new[] { "d.ccwsln", "a.ccwsln", "c.ccwsln" }, list.ToArray());
        }

        [Fact]
        public void SavedListIsReadBackAndRemovalPersists()
        {
            var list = new MruList(key, 6);
            list.Add("one.ccwsln");
            list.Add("two.ccwsln");
            list.Add("three.ccwsln");
            list.SaveToRegistry();
            list.Remove("two.ccwsln");
            list.SaveToRegistry();

            var reread = new MruList(key, 6);
            reread.LoadFromRegistry();

            Assert.Equal(new[] { "three.ccwsln", "one.ccwsln" }, reread.ToArray());
        }
    }
}
