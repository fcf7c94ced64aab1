using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Xunit;
using ZalveLia.Cam5.Upgrader.ArrayWirings;
using PS = ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.ProjectStructure.ProjectStructure;

namespace Workbench.Tests
{
    /// <summary>
    /// A small project database as the upgrade loads it (typed rows, constraints off, changes accepted): a BOOL
    /// and an ARRAY[0..3] OF BOOL type, one eight-channel input device instance with a direct variable a channel
    /// (%IX1.0 .. %IX1.7), and the variables given, each wired to the channel its wiring names.
    /// </summary>
    internal static class ProjectDatabase
    {
        public static PS Build(params string[] wired)
        {
            var project = new PS { EnforceConstraints = false };
            AddType(project, 1, "BOOL", 1, 0);
            AddType(project, 2, "ARR4", 4, 1);
            var dimension = project.Array_type_dimension.NewArray_type_dimensionRow();
            dimension.RefDefType = 2; dimension.Start = 0; dimension.End = 3;
            project.Array_type_dimension.AddArray_type_dimensionRow(dimension);
            var device = project.Instance_of_device.NewInstance_of_deviceRow();
            device.RefInstance = 20; device.RefDevice = 10; device.RefResource = 1;
            project.Instance_of_device.AddInstance_of_deviceRow(device);
            for (int i = 0; i < 8; i++)
            {
                AddSymbol(project, 100 + i, "%IX1." + i, 1, null);
                var io = project._I_O_Symbols.New_I_O_SymbolsRow();
                io.RefSymbols = 100 + i; io.RefInstance = 20; io.RefDevice = 10; io.Order = i;
                project._I_O_Symbols.Add_I_O_SymbolsRow(io);
            }

            int next = 200;
            foreach (string spec in wired)
            {
                // "Name:TYPE:%IX1.n", where TYPE is ARR4 or BOOL[count] (a dimensioned BOOL).
                string[] part = spec.Split(':');
                bool dimensioned = part[1].StartsWith("BOOL[");
                var symbol = AddSymbol(project, next++, part[0], dimensioned ? 1 : 2, part[2]);
                if (dimensioned)
                {
                    symbol.HasDimension = true;
                    var dim = project.Dimension.NewDimensionRow();
                    dim.RefSymbols = symbol.RefSymbols; dim.Start = 1; dim.End = int.Parse(part[1].Substring(5).TrimEnd(']'));
                    project.Dimension.AddDimensionRow(dim);
                }

                project._I_O_Symbols.First(io => project.Symbols.FindByRefSymbols(io.RefSymbols).Name == part[2]).RefSymbols = symbol.RefSymbols;
            }

            project.AcceptChanges();
            return project;
        }

        private static void AddType(PS project, int id, string name, int dataType, int elementType)
        {
            var type = project.Definition_type.NewDefinition_typeRow();
            type.RefDefType = id; type.Name = name; type.RefDataType = dataType; type.RefDefType1 = elementType;
            project.Definition_type.AddDefinition_typeRow(type);
        }

        private static PS.SymbolsRow AddSymbol(PS project, int id, string name, int type, string wiring)
        {
            var symbol = project.Symbols.NewSymbolsRow();
            symbol.RefSymbols = id; symbol.Name = name; symbol.RefDefType = type; symbol.RefVarInstance = 1; symbol.HasDimension = false;
            if (wiring != null) symbol.Wiring = wiring;
            project.Symbols.AddSymbolsRow(symbol);
            return symbol;
        }

        /// <summary>
        /// The upgrade of the loaded data set, as UpdateArrayWirings runs it between loading and saving.
        /// </summary>
        public static bool Upgrade(PS project)
        {
            try
            {
                return (bool)typeof(ArrayWiringsUpgrade).GetMethod("UpdateProjectArrayWirings", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { project });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static string Channel(PS project, int order)
        {
            var io = project._I_O_Symbols.Single(r => r.Order == order);
            return project.Symbols.FindByRefSymbols(io.RefSymbols).Name + (io.IsComplexWiringNull() ? "" : "=" + io.ComplexWiring);
        }
    }

    public class ArrayWiringsTests
    {
        // The job: an array and a dimensioned variable, each wired to one channel, get one channel an
        // element; the channel variables they take over are deleted with the upgrade.
        [Fact]
        public void ArrayWiredToOneChannelTakesOneChannelAnElement()
        {
            PS project = ProjectDatabase.Build("Buttons:ARR4:%IX1.2", "Lamps:BOOL[2]:%IX1.6");

            Assert.True(ProjectDatabase.Upgrade(project));

            Assert.Equal("%IX1.2,%IX1.3,%IX1.4,%IX1.5", project.Symbols.Single(s => s.RowState != DataRowState.Deleted && s.Name == "Buttons").Wiring);
            Assert.Equal("%IX1.6,%IX1.7", project.Symbols.Single(s => s.RowState != DataRowState.Deleted && s.Name == "Lamps").Wiring);
            Assert.Equal(new[] { "%IX1.0", "%IX1.1", "Buttons=%IX1.2", "Buttons=%IX1.3", "Buttons=%IX1.4", "Buttons=%IX1.5", "Lamps=%IX1.6", "Lamps=%IX1.7" },
                Enumerable.Range(0, 8).Select(o => ProjectDatabase.Channel(project, o)));
            Assert.Equal(new object[] { "%IX1.3", "%IX1.4", "%IX1.5", "%IX1.7" },
                project.Symbols.Rows.Cast<DataRow>().Where(r => r.RowState == DataRowState.Deleted).Select(r => r["Name", DataRowVersion.Original]));
        }

        [Fact]
        public void UpgradedWiringsAreLeftAsTheyAre()
        {
            PS project = ProjectDatabase.Build("Buttons:ARR4:%IX1.2", "Lamps:BOOL[2]:%IX1.6");
            ProjectDatabase.Upgrade(project);
            project.AcceptChanges();

            Assert.False(ProjectDatabase.Upgrade(project));
            Assert.False(project.HasChanges());
        }

        [Fact]
        public void VariableWithTwoDimensionsStopsTheUpgrade()
        {
            PS project = ProjectDatabase.Build("Grid:BOOL[2]:%IX1.0");
            var second = project.Dimension.NewDimensionRow();
            second.RefSymbols = project.Symbols.Single(s => s.Name == "Grid").RefSymbols; second.Start = 1; second.End = 2;
            project.Dimension.AddDimensionRow(second);

            var error = Assert.Throws<ArgumentException>(() => ProjectDatabase.Upgrade(project));
            Assert.Equal("The wiring of a variable with more than one dimension cannot be upgraded.", error.Message);
        }

        [Fact]
        public void LaterDatabaseIsNotOpened()
        {
            Assert.True(ArrayWiringsUpgrade.UpdateArrayWirings("no such file.mdb", "05.30.25", null));
        }
    }
}
