using System;
using System.Linq;
using SELDALOR.CrossReferenceBrowserPackage.DIB;
using SELDALOR.CrossReferenceBrowserPackage.SolutionData;
using SELDALOR.CrossReferenceBrowserPackage.ViewModel;
using TorvaZa.Client.Services.Query;
using TorvaZa.UI.DIBQuery;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using Workbench.Tests;

namespace CrossReference.Tests
{
    /// <summary>
    /// The name box's data item browser: the trees each type filter offers, and its search.
    /// </summary>
    public class BrowserFilterTests
    {
        private static IAcfElement Element(string name)
        {
            return new Fake(typeof(IAcfVariable)).Set("Name", name).As<IAcfElement>();
        }

        private static SolutionItemData Solution(out IAcfElement local)
        {
            var controller = new ControllerProjectData { ControllerName = "PLC" };
            var program = new PouData { PouName = "Main", Kind = AcfPouKind.Program };
            local = Element("Count");
            program.LocalVars.Add(new ElementData(local, "Count"));
            controller.PouList.Add(program);
            controller.PouList.Add(new PouData { PouName = "Scale", Kind = AcfPouKind.FunctionBlock });
            controller.GlobalVars.Add(new ElementData(Element("Motor_Speed"), "Motor_Speed"));
            controller.Operators.Add(new ElementData(Element("1 gain"), "1 gain"));
            var solution = new SolutionItemData();
            solution.ControllerProjectDataList.Add(controller);
            return solution;
        }

        private static DIBQueryCache DrillIn(CrossReferenceType type, SolutionItemData solution)
        {
            var cache = new DIBQueryCache();
            DIBClientManagerFactory.GetDIBClientManager(type, solution).DrillInFor(null, cache);
            return cache;
        }

        // Variables: locals sit in their POU's folder, globals in the global folder; only the
        // variables can be picked, and a pick hands back the variable.
        [Fact]
        public void VariableTreeOffersOnlyVariablesUnderTheirScope()
        {
            IAcfElement local;
            var cache = DrillIn(CrossReferenceType.Variables, Solution(out local));

            var selectable = cache.DataItems.Where(DIBQueryCache.IsSelectable).ToList();
            Assert.Equal(new[] { "PLC." + DIBCreator.Programs + ".Main.Count", "PLC." + DIBCreator.GlobalVariables + ".Motor_Speed" },
                selectable.Select(i => i.GUITreeViewID));
            Assert.Same(local, selectable[0].GetObjectMapValue("Count"));
            Assert.Equal(DIBCreator.Variables, selectable[0].CommonDataType);
            Assert.Equal(new[] { "PLC." + DIBCreator.Programs + ".Main" }, cache.GetChildren("PLC." + DIBCreator.Programs).Select(i => i.GUITreeViewID));
        }

        // All types: programs are picked themselves, function blocks are instructions, and the
        // "1 gain" operator is offered as MOV.
        [Fact]
        public void AllTypesTreeFilesInstructionsAndShowsOneGainAsMov()
        {
            IAcfElement local;
            var cache = DrillIn(CrossReferenceType.AllTypes, Solution(out local));

            var instructions = cache.DataItems.Where(i => i.CommonDataType == DIBCreator.Instructions).Select(i => i.CommonName).ToList();
            Assert.Equal(new[] { "Scale", "MOV" }, instructions);
            Assert.True(DIBQueryCache.IsSelectable(cache.Find("PLC." + DIBCreator.Programs + ".Main")));
            Assert.Null(cache.Find("1 gain"));
        }

        // A POU of another kind gets no folder, and the POUs and globals after it are still offered.
        [Fact]
        public void VariableTreeSkipsOtherPouKinds()
        {
            IAcfElement local;
            var solution = Solution(out local);
            solution.ControllerProjectDataList[0].PouList.Insert(0, new PouData { PouName = "Adapter", Kind = AcfPouKind.BasicFunctionBlock });
            var cache = DrillIn(CrossReferenceType.Variables, solution);

            Assert.Equal(new[] { "Count", "Motor_Speed" }, cache.DataItems.Where(DIBQueryCache.IsSelectable).Select(i => i.CommonName));
        }

        [Fact]
        public void TypeWithoutTreeIsRefused()
        {
            Assert.Throws<ArgumentException>(() => DIBClientManagerFactory.GetDIBClientManager((CrossReferenceType)99, new SolutionItemData()));
        }

        // Typing in the browser searches names in part and ignoring case, and lists only what
        // can be picked (not the folders that match).
        [Fact]
        public void NameSearchListsOnlyItemsThatCanBePicked()
        {
            IAcfElement local;
            var manager = DIBClientManagerFactory.GetDIBClientManager(CrossReferenceType.AllTypes, Solution(out local));
            var matches = new DIBQueryCache();
            var condition = new QueryConditionConfig.CreateBuilder()
                .AddConditionItem(new QueryConditionItem.CreateBuilder().SetIdentifier("Name").SetValue("m").Build()).Build();

            manager.SearchFor(condition, matches);

            Assert.Equal(new[] { "Main", "Motor_Speed", "MOV" }, matches.DataItems.Select(i => i.CommonName));
        }

        // Conditions join left to right, each by the operator of the one before it; an exact
        // condition wants the whole value; the alternate key stands in where the first is absent.
        [Fact]
        public void ConditionsJoinLeftToRightAndMatchWholeOrPart()
        {
            var item = DIBCreator.CreateLeafDIB("Motor_Speed", "PLC", null, DIBCreator.Variables);
            Func<string, string, bool, LogicOperatorType, QueryConditionItem> condition = (key, value, exact, op) =>
                new QueryConditionItem.CreateBuilder().SetIdentifier(key).SetAlternateIdentifier("Name").SetValue(value).SetIsExactMatch(exact).SetLogicOperator(op).Build();

            // (false OR true) AND true
            Assert.True(DIBQueryCache.Matches(new QueryConditionConfig.CreateBuilder()
                .AddConditionItem(condition("Name", "pump", false, LogicOperatorType.OR))
                .AddConditionItem(condition("Name", "motor", false, LogicOperatorType.AND))
                .AddConditionItem(condition("Data Type", DIBCreator.Variables, true, LogicOperatorType.AND)).Build(), item));
            // (true OR false) AND false
            Assert.False(DIBQueryCache.Matches(new QueryConditionConfig.CreateBuilder()
                .AddConditionItem(condition("Name", "motor", false, LogicOperatorType.OR))
                .AddConditionItem(condition("Name", "pump", false, LogicOperatorType.AND))
                .AddConditionItem(condition("Name", "Motor", true, LogicOperatorType.AND)).Build(), item));
            Assert.True(DIBQueryCache.Matches(new QueryConditionConfig.CreateBuilder()
                .AddConditionItem(condition("Tag", "motor_speed", true, LogicOperatorType.AND)).Build(), item));
        }
    }
}
