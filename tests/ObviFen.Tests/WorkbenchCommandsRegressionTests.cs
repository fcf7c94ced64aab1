using Xunit;
using ZalveLia.Workbench.Aam.Dictionary;
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.Core.Menu;
using ZalveLia.Workbench.GridUtilities.GridOptions;

namespace ObviFen.Tests
{
    public class WorkbenchCommandsRegressionTests
    {
        // A handler registered on the global menu service is found from a menu service two
        // levels below it.
        [Fact]
        public void HandlerIsFoundOnTheGrandparentMenuService()
        {
            var global = new WbGlobalMenuService();
            var child = (WbLocalMenuService)global.CreateLocalMenuService();
            var grandchild = (WbLocalMenuService)child.CreateLocalMenuService();
            var handler = global.GetHandler("Test.Command");

            Assert.Same(handler, grandchild.GetHandlerRecursive("Test.Command"));
        }

        // A group joined by And, written with a custom unifier format: the group's unifier uses
        // that format too.
        [Fact]
        public void GroupUnifierUsesTheGivenFormat()
        {
            var tree = new WbGridFilterTree();
            var root = tree.AddNewGroup(null, WbGridFilterUnifier.None);
            tree.AddNewExpression(WbGridFilterUnifier.None, "Name", WbGridFilterOperator.Is, "A", root);
            var group = tree.AddNewGroup(root, WbGridFilterUnifier.And);
            tree.AddNewExpression(WbGridFilterUnifier.None, "Name", WbGridFilterOperator.Is, "B", group);

            string equal = WbGridFilterOperator.Is.ToString();
            Assert.Equal("((F=[Name] " + equal + " V=[A])_And_((F=[Name] " + equal + " V=[B])))",
                tree.TranslateExpression(referenceUnifierFormat: "_{0}_"));
        }
    }
}
