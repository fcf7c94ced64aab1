using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using MvDesigntimeLib;
using SELDALOR.AutomationInterface;
using SELDALOR.AutomationInterface.GraphicTerminal;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.Compare;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.Compare.Tag;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.DeviceInfo;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// Graphic terminal projects through the automation interface (344 with the 298 plug-in found
    /// by MEF in PackagesToLoad), over the bridge services and the designer runtime stand-in, and
    /// the compare of two projects' data.
    /// </summary>
    public class TerminalProjectTests : IDisposable
    {
        private const string InstallKey = @"SOFTWARE\Wow6432Node\Fenlevio Automation\CCW";
        private readonly string root = Path.Combine(Path.GetTempPath(), "TerminalProjectTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(InstallKey, false);
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
        }

        private static T Child<T>(IGraphicTerminalTypeBase parent)
        {
            return parent.EnumChildren().OfType<T>().First();
        }

        private static IGraphicTerminalMemoryTagManager MemoryTags(ICcwGraphicTerminalProject project)
        {
            return Child<IGraphicTerminalMemoryTagManager>(project.EnumChildren().OfType<IGraphicTerminalTagManager>().First());
        }

        private static ICcwGraphicTerminalProject Create(SELDALOR.AutomationInterface.Types.ICcwSolution solution)
        {
            var data = solution.DeviceCatalogProvider.GetDeviceDetailsOfType<IGraphicTerminalData>().First(d => d.CatalogId == "2711R-T7T");
            return (ICcwGraphicTerminalProject)solution.CreateCcwProject(data);
        }

        [Fact]
        public void ASavedProjectOpensAgainAndDiffersFromItsCopyInTheOneChangedTag()
        {
            string packages = Directory.CreateDirectory(Path.Combine(root, "CCW", "PackagesToLoad")).FullName;
            string plugIn = typeof(CompareTerminalProject).Assembly.Location;
            File.Copy(plugIn, Path.Combine(packages, Path.GetFileName(plugIn)));
            using (var key = Registry.LocalMachine.CreateSubKey(InstallKey))
            {
                key.SetValue("InstallLocation", root);
                key.SetValue("Version", "8.0");
            }
            // The stand-in keeps applications where the project code unpacks them.
            DesignerEngine.Instance.DataFolder = Path.GetFullPath(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CHMI_01");
            string solutions = Path.Combine(root, "Solutions");

            string first;
            using (var solution = AIFactory.Instance.CreateCcwSolution("Line1", solutions))
            {
                var project = Create(solution);
                Assert.True(project.EnumChildren().OfType<IGraphicTerminalScreenManager>().First().CreateScreen().SetProperty("Name", "Main"));
                foreach (var name in new[] { "Motor_Speed", "Motor_Run" })
                {
                    var tag = MemoryTags(project).CreateMemoryTag();
                    Assert.True(tag.SetProperty("Name", name));
                    Assert.True(tag.SetProperty("InitialValue", 42));
                }
                Assert.True(project.EnumChildren().OfType<IGraphicTerminalAlarmManager>().First().CreateAlarm().SetProperty("Message", "Overspeed"));
                solution.Save();
                first = Path.GetDirectoryName(project.ChaFilePath);
            }
            string second;
            using (var copy = AIFactory.Instance.CreateCcwSolution("Line1Copy", solutions))
            {
                second = Path.GetDirectoryName(Create(copy).ChaFilePath);
            }
            File.Copy(Path.Combine(first, "PV800_App1.cha"), Path.Combine(second, "PV800_App1.cha"), true);
            string copyFile = Path.Combine(solutions, "Line1Copy", "Line1Copy.ccwsln");
            using (var copy = AIFactory.Instance.OpenCcwSolution(copyFile, true))
            {
                var tag = MemoryTags(copy.GetGraphicTerminalProject()).EnumChildren().Single(t => (string)t.GetProperty("Name") == "Motor_Run");
                Assert.True(tag.SetProperty("InitialValue", 7));
                copy.Save();
            }

            IGraphicTerminalDataBase firstData, secondData;
            using (var solution = AIFactory.Instance.OpenCcwSolution(Path.Combine(solutions, "Line1", "Line1.ccwsln"), true))
            {
                var project = solution.GetGraphicTerminalProject();
                Assert.Equal("Main", project.EnumChildren().OfType<IGraphicTerminalScreenManager>().First().EnumChildren().Single().GetProperty("Name"));
                Assert.Equal(new[] { "Motor_Speed", "Motor_Run" }, MemoryTags(project).EnumChildren().Select(t => (string)t.GetProperty("Name")));
                Assert.Equal("Overspeed", project.EnumChildren().OfType<IGraphicTerminalAlarmManager>().First().EnumChildren().Single().GetProperty("Message"));
                firstData = project.GetGraphicTerminalProjectData();
            }
            using (var copy = AIFactory.Instance.OpenCcwSolution(copyFile, true))
            {
                secondData = copy.GetGraphicTerminalProject().GetGraphicTerminalProjectData();
            }

            var difference = Assert.IsType<TagDifference>(Assert.Single(new CompareTerminalProject().Compare(firstData, secondData)));
            Assert.Equal(TagKind.Memory, difference.Kind);
            Assert.Equal("Motor_Run", difference.TagName);
            Assert.Equal("InitialValue", difference.PropertyName);
            Assert.Equal("42", difference.FirstValue);
            Assert.Equal("7", difference.SecondValue);
        }

        private static GraphicTerminalDataBase Node(Dictionary<string, string> properties, params IGraphicTerminalDataBase[] children)
        {
            return new GraphicTerminalDataBase { Properties = properties, Children = children.ToList() };
        }

        private static GraphicTerminalDataBase Project(params IGraphicTerminalDataBase[] memoryTags)
        {
            var none = new Dictionary<string, string>();
            var tags = Node(none, Node(none), Node(none, memoryTags), Node(none), Node(none));
            return Node(none, Node(none), tags, Node(none), Node(none), Node(none));
        }

        private static GraphicTerminalDataBase Tag(string name, string initialValue)
        {
            return Node(new Dictionary<string, string> { { "Name", name }, { "InitialValue", initialValue } });
        }

        [Fact]
        public void TagsArePairedByNameNotByPlace()
        {
            var first = Project(Tag("A", "1"), Tag("B", "2"));
            var second = Project(Tag("B", "2"), Tag("A", "1"));

            Assert.Empty(new CompareTerminalProject().Compare(first, second));
        }

        [Fact]
        public void ATagOnOneSideOnlyIsNamedWithItsSide()
        {
            var differences = new CompareTerminalProject().Compare(Project(Tag("A", "1"), Tag("B", "2")), Project(Tag("A", "1"), Tag("C", "2")));

            Assert.Collection(differences,
                d => { Assert.Equal("Tags/Memory/B", d.Path); Assert.Equal(CompareState.OnlyInFirst, d.State); Assert.Null(d.PropertyName); },
                d => { Assert.Equal("Tags/Memory/C", d.Path); Assert.Equal(CompareState.OnlyInSecond, d.State); });
        }

        [Fact]
        public void APropertyOnOneSideOnlyIsAChangeFromNothing()
        {
            var withDescription = Node(new Dictionary<string, string> { { "Name", "A" }, { "InitialValue", "1" }, { "Description", "speed" } });

            var difference = Assert.Single(new CompareTerminalProject().Compare(Project(Tag("A", "1")), Project(withDescription)));

            Assert.Equal(CompareState.Changed, difference.State);
            Assert.Equal("Description", difference.PropertyName);
            Assert.Null(difference.FirstValue);
            Assert.Equal("speed", difference.SecondValue);
        }
    }
}
