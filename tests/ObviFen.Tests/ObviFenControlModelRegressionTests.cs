using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Imperative.Sfc;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Grammars.StfFrameParser;

namespace ObviFen.Tests
{
    /// <summary>
    /// 068's control model on plain input: a resource's CPou remapping, SFC renumbering, a literal's
    /// status and SFC action bodies compared.
    /// </summary>
    public class ObviFenControlModelRegressionTests
    {
        private static IAcfSfcStatementCollectionProvider LoadSfc(params string[] lines)
        {
            var parser = new StfFrameParser(new AcfSymbolicElementTable(), Isa5Language.SFC) { Text = string.Join(Environment.NewLine, lines) };
            Assert.True(parser.Parse());
            return (IAcfSfcStatementCollectionProvider)parser.StfContent.LangageContainers.Single();
        }

        // A resource whose target changes remaps the FB instances of its own POUs only: a local
        // instance in a POU of another resource keeps its type.
        [Fact]
        public void TargetUpdateLeavesInstancesInOtherResourcesAlone()
        {
            var data = new ProjectStructure();
            data.EnforceConstraints = false;
            foreach (int key in new[] { 1, 2 })
            {
                var resource = data.Resources.NewResourcesRow();
                resource.RefResource = key;
                data.Resources.Rows.Add(resource);
            }
            var owner = data.POUs.NewPOUsRow();
            owner.RefPOUs = 10;
            owner.RefResource = 2;
            owner.RefPOUtype = 1;
            data.POUs.Rows.Add(owner);
            var block = data.POUs.NewPOUsRow();
            block.RefPOUs = 20;
            block.RefResource = 2;
            block.RefPOUtype = 3;
            block.RefLocalization = (int)Isa5FunctionLocalization.Prj;
            data.POUs.Rows.Add(block);
            var blockRow = data.Function_blocks.NewFunction_blocksRow();
            blockRow.POUsRow = block;
            data.Function_blocks.Rows.Add(blockRow);
            var instance = data.Symbols.NewSymbolsRow();
            instance.RefScope = (int)Isa5Scope.Local;
            instance.RefVarInstance = (int)Isa5VariableTypeModifier.POUInstance;
            instance.RefResourcePOU = 10;
            instance.RefDefType = 20;
            data.Symbols.Rows.Add(instance);
            var target = new Isa5Target();
            var firstResource = (Isa5Resource)data.Resources.Rows[0].GetType().GetMethod("InitializeWrapperWithCompanions", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(data.Resources.Rows[0], new object[] { null, null });

            typeof(Isa5Resource).GetMethod("UpdateInstanceOfCPou", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(firstResource, new object[] { target, target, null });

            Assert.False(instance.IsRefDefTypeNull());
            Assert.Equal(20, instance.RefDefType);
        }

        // Two steps that swap names (S2 becomes S1 and S1 becomes S2) keep their own references.
        [Fact]
        public void RenumberingStepsThatSwapNamesKeepsEachReference()
        {
            var chart = LoadSfc("PROGRAM Main",
                "INITIAL_STEP S2 :", "A1 (N);", "#info= COORD", "[ 2 , 1 ]", "#end_info", "END_STEP",
                "STEP S1 :", "#info= COORD", "[ 2 , 5 ]", "#end_info", "END_STEP",
                "ACTION A1 :", "#info= ST", "y := S2.x AND NOT S1.x;", "#end_info", "END_ACTION", "END_PROGRAM");

            new Isa5SfcRenumbering(chart.SfcStatements).Renumber();

            var steps = chart.SfcStatements.OfType<IAcfStep>().ToList();
            Assert.Equal("S1", steps.Single(step => step.IsInitial).Name);
            Assert.Equal("S2", steps.Single(step => !step.IsInitial).Name);
            var action = chart.SfcStatements.OfType<Isa5SfcAction>().Single();
            var body = action.LangageContainers.OfType<IAcfTextLanguageContainer>().Single();
            Assert.Equal("y := S1.x AND NOT S2.x;", body.Text.Trim());
        }

        // A literal that is not on a function block input takes the ordinary status, not a
        // warning.
        [Fact]
        public void PlainLiteralHasTheOrdinaryStatus()
        {
            var value = new Isa5SimpleBodyValue("5");

            Assert.Equal(AcfElementStatus.Readable, value.Status);
        }

        // Two LD action bodies with different rungs are not equal.
        [Fact]
        public void LdActionBodiesWithDifferentRungsDiffer()
        {
            Func<string, object> body = rung =>
            {
                var chart = LoadSfc("PROGRAM Main",
                    "INITIAL_STEP S1 :", "A1 (N);", "#info= COORD", "[ 2 , 3 ]", "#end_info", "END_STEP",
                    "ACTION A1 :", "#info= QLD", "BOF", "", "", "(**)", "", rung, "EOR [3,0]", "EOF", "#end_info",
                    "END_ACTION", "END_PROGRAM");
                var action = chart.SfcStatements.OfType<Isa5SfcAction>().Single();
                return typeof(Isa5SfcElement).GetMethod("GetBody", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(action, null);
            };

            var first = body("SOR  [0,1] (**) (**)  XIC  [1,0] (*a*) (**)  OTE  [2,0] (*b*) (**)");
            var second = body("SOR  [0,1] (**) (**)  XIC  [1,0] (*c*) (**)  OTE  [2,0] (*d*) (**)");

            Assert.False(first.Equals(second));
        }
    }
}
