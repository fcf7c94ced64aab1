using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AddinHostExample;
using ixmeRex.IXMS;
using ixmeRex.WorkBench;
using ixmeRex.ZalveLia;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using Xunit;

namespace CommModule.Tests
{
    // The add-ins' workbench side: serial statistics, symbol file, tag set and post-compile tasks.
    public class WorkbenchAddinRegressionTests
    {
        private static Model OpenPlant()
        {
            string folder = Path.Combine(Path.GetTempPath(), "commmodule-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "Plant.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plant.xml"), file);
            return new Model(file);
        }

        // A statistics reply of the declared 28 bytes is too short for the ten counters and is
        // refused.
        [Fact]
        public void ShortRs232StatisticsReplyIsRefused()
        {
            var stats = new RS232Statistics { RawData = new byte[RS232Statistics.numberOfByte] };

            Assert.False(stats.Decode());
        }

        // An array variable keeps its element type when compiled, and a function block variable
        // is saved as one block.
        [Fact]
        public void ArrayAndFunctionBlockVariablesAreCompiledAndSaved()
        {
            Model model = OpenPlant();
            string folder = Directory.CreateDirectory(model.Projects[0].ProjectFolder).FullName;
            byte[] block = Encoding.ASCII.GetBytes("[TYPE]\nT3=DINT,0,4,3\nT8=LEVELS,1,16,3,4,3,1,0,3\nT9=TON,3,24,7,0\n" +
                "[VARIABLE]\nV1=Levels,0,0x0100,0,0x0000,0,8,0,0,0,16\nV2=Delay,0,0x0110,0,0x0000,0,9,0,0,0,24\n[END]\n");
            using (var writer = new BinaryWriter(File.Create(folder + "\\IDS00101")))
            {
                writer.Write(Encoding.ASCII.GetBytes("IXMS".PadRight(16, '\0')));
                foreach (uint h in new uint[] { 1, 0x5A5A1234, 0, 0, 0, (uint)block.Length, 0, 0, 0, 0, 1, 0, 0 }) writer.Write(h);
                writer.Write(Encoding.ASCII.GetBytes("Plant\\IXMS_Station\\Comm\0Comm\0"));
                writer.Write(new byte[25]);
                writer.Write(block);
            }
            var symbols = new IsaSymbolFile();
            symbols.Load(model.Resources[0], folder);
            symbols.CompileAllTags();

            ZalveLiaTag levels = symbols.GetTagFromTagname("Levels");
            Assert.Equal(new object[] { ZalveLiaTagDataType.DINT, 16 }, new object[] { levels.Type, levels.Size });
            symbols.SaveXml(folder, "xms");
            Assert.Contains("Path=\".Delay\" Offset=\"272\" Access=\"ReadWrite\" Type=\"BLOCK\" Size=\"24\"", File.ReadAllText(folder + "\\IDS00101.xms"));
        }

        // The elements of an array inside a structure are found at the structure's address plus
        // their own.
        [Fact]
        public void ArrayElementsInsideAStructureHaveAbsoluteAddresses()
        {
            var levels = new IGDBTagItem { Path = ".Levels", Type = ZalveLiaTagDataType.DINT, Dim = "0..3", Offset = 4, Size = 4 };
            var tank = new IGDBTagItem { Path = "Tank", Type = ZalveLiaTagDataType.STRUCT, Offset = 0x100, Size = 20, Tags = { levels } };
            var set = new ZalveLiaTagSet();
            set.IGDBMapping.Devices.Add(new IGDBDevice { Resources = { new IGDBResource { Signature = "1", Tags = { tank } } } });

            Assert.True(set.CompileTags());
            Assert.Equal(0x108u, set.GetTagVAFromTagname("Tank.Levels[1]"));
        }

        // A solution that also holds a project without a control program still builds: both
        // post-compile tasks skip that project.
        [Fact]
        public void PostCompileTasksSkipAProjectWithoutAControlProgram()
        {
            Model model = OpenPlant();
            Directory.CreateDirectory(model.Projects[0].ProjectFolder);
            var notes = (IAcfProject)StandIn.Make(null, typeof(IAcfProject)).Set("Name", "Notes").Object;
            var solution = (IAcfSolution)StandIn.Make(null, typeof(IAcfSolution)).Set("Name", "Solution")
                .Set("Projects", StandIn.Collection(new[] { notes }.Concat(model.Projects), typeof(IAcfCollection<IAcfProject>))).Object;
            var shell = new Shell(solution);
            Program.Connect<ixmeRex.Connect>(shell);

            var task = new ixmeRex.PostCompileTask { ProjectDir = model.Projects[0].ProjectFolder + "\\" + model.Projects[0].CamProject.Name };
            Assert.True(task.Execute());
            Assert.Contains("symbol table IDS00101", model.CompilerLog);
            Assert.True(Program.Build(shell, model));
        }
    }
}
