using System.Collections.Generic;
using Xunit;
using ZalveLia.Acf;

namespace Acf.Tests
{
    public class AcfBindingListRegressionTests
    {
        [Fact]
        public void MoveToNegativeIndexPutsTheItemFirstAndKeepsIt()
        {
            var list = new AcfBindingList<string>(new List<string> { "a", "b", "c" });

            list.Move(-1, 2);

            Assert.Equal(new[] { "c", "a", "b" }, list);
        }
    }
}
