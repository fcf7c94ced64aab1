using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.ComMfc;
using Xunit;

namespace DriveModel.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void OrderedDictionaryKeepsInsertionOrderAndLooksUpByKeyAndPosition()
        {
            var adapters = new BlockingOrderedDictionary<string, int>();
            adapters.Add("c", 3);
            adapters.Add("a", 1);
            adapters.Insert(1, new KeyValuePair<string, int>("b", 2));
            adapters.AddOrUpdate("a", 0, (key, old) => old + 10);
            Assert.True(adapters.Remove("c"));

            Assert.Equal(new[] { "b", "a" }, adapters.Select(p => p.Key));
            Assert.Equal(11, adapters["a"]);
            Assert.Equal(new KeyValuePair<string, int>("b", 2), adapters[0]);
            Assert.False(adapters.TryGetValue("c", out _));
        }

        [Fact]
        public void ReadOnlySortedListKeepsKeysSorted()
        {
            var ports = new SortedList<byte, string> { [5] = "five", [1] = "one", [3] = "three" }.AsReadOnly();

            Assert.Equal(new byte[] { 1, 3, 5 }, ports.Keys);
            Assert.Equal("three", ports[3]);
            Assert.Equal(2, ports.IndexOfKey(5));
            Assert.Throws<NotSupportedException>(() => ((IDictionary<byte, string>)ports).Add(2, "two"));
        }

        [Fact]
        public void WeakValueDictionaryDropsACollectedValue()
        {
            var cache = new WeakValueDictionary<int, object>();
            var kept = new object();
            cache[1] = kept;
            // The dropped value is only ever referenced from a thread that has ended.
            var thread = new Thread(() => cache[2] = new object());
            thread.Start();
            thread.Join();

            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            Assert.True(cache.TryGetValue(1, out var value) && ReferenceEquals(kept, value));
            Assert.False(cache.ContainsKey(2));
            Assert.Equal(1, cache.Count);
            GC.KeepAlive(kept);
        }

        [Fact]
        public void HResultTestsTheSignOfTheComCode()
        {
            Assert.True(HResult.S_FALSE.Succeeded());
            Assert.True(HResult.InvalidHandle.Failed());
            Assert.Equal(0x80070006u, unchecked((uint)HResult.InvalidHandle));
            Assert.Null(HResult.S_OK.GetException());
            Assert.False(HResult.E_UNEXPECTED.GetAsResult().IsSuccess());
        }
    }
}
