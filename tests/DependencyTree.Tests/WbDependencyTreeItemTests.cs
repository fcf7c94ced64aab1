using System.Linq;
using Xunit;
using ZalveLia.Workbench.DependencyTree.Model;

namespace DependencyTree.Tests
{
    public class WbDependencyTreeItemTests
    {
        // The dependency tree view lays items out from these links and counts: a child added to
        // Dependencies gets its parent, and ResetHasItem stores each item's direct child count.
        [Fact]
        public void AddedDependenciesAreLinkedAndCounted()
        {
            var root = new WbDependencyTreeItem();
            var a = new WbDependencyTreeItem();
            var b = new WbDependencyTreeItem();
            var c = new WbDependencyTreeItem();
            root.Dependencies.Add(a);
            a.Dependencies.Add(b);
            a.Dependencies.Add(c);

            root.ResetHasItem();

            Assert.Same(a, b.Parent);
            Assert.Same(root, a.Parent);
            Assert.False(root.IsLeafNode);
            Assert.True(c.IsLeafNode);
            Assert.Equal(new[] { 1, 2, 0, 0 }, new[] { root, a, b, c }.Select(i => i.ItemsCount));
        }
    }
}
