using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;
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
    }
}
