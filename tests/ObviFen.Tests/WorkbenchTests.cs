using System.Collections.Generic;
using Xunit;
using ZalveLia.Workbench.Aam.Dictionary;
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.GridUtilities.GridOptions;
using ZalveLia.Workbench.Internal.Command;

namespace ObviFen.Tests
{
    public class WorkbenchTests
    {
        // 096: the editors' undo and redo through 214's command invoker; the commands done in a
        // block are undone together, last first.
        [Fact]
        public void CommandsAreUndoneAndRedoneABlockAtATime()
        {
            var log = new List<string>();
            var manager = new CommandsManager();
            IWbCommandInvoker invoker = manager;

            invoker.Do(new Step("a", log));
            manager.BeginBlock();
            invoker.Do(new Step("b", log));
            invoker.Do(new Step("c", log));
            manager.CloseBlock();
            invoker.Undo();
            invoker.Undo();
            invoker.Redo();

            Assert.Equal(new[] { "a", "b", "c", "-c", "-b", "-a", "a" }, log);
            Assert.True(manager.CanUndo);
            Assert.True(manager.CanRedo);
        }

        // 096's filter tree, built as 144's dictionary builds the filter of its hidden variables:
        // one group of names joined by Or, written with the operator names 144 uses.
        [Fact]
        public void HiddenVariableFilterIsOneGroupOfNames()
        {
            var tree = new WbGridFilterTree();
            var group = tree.AddNewGroup(null, WbGridFilterUnifier.And);
            tree.AddNewExpression(WbGridFilterUnifier.And, "Name", WbGridFilterOperator.Is, "A", group);
            tree.AddNewExpression(WbGridFilterUnifier.Or, "Name", WbGridFilterOperator.Is, "B", group);

            string equal = WbGridFilterOperator.Is.ToString();
            Assert.True(tree.IsValid);
            Assert.Equal("((F=[Name] " + equal + " V=[A]) Or (F=[Name] " + equal + " V=[B]))", tree.Reference);
        }

        private sealed class Step : IWbCommand
        {
            private readonly string _name;
            private readonly List<string> _log;

            public Step(string name, List<string> log)
            {
                _name = name;
                _log = log;
            }

            public void Execute() { _log.Add(_name); }

            public void Reverse() { _log.Add("-" + _name); }
        }
    }
}
