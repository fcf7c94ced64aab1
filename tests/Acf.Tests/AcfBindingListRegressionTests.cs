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

        [Fact]
        public void MovingInASubtypeViewReordersTheSourceAroundItsOtherItems()
        {
            var source = new List<object> { "a", 1, "b", 2, "c" };
            var view = new AcfSubtypeFilterBindingList<object, string>(source);

            view.Move(2, 0);

            Assert.Equal(new[] { "b", "a", "c" }, view);
            Assert.Equal(new object[] { 1, "b", 2, "a", "c" }, source);
        }
    }
}
