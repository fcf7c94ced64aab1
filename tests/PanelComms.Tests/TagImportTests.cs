using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using JALROTIX.PVcTagEditorPackage;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The tag editor's import of controller tags from an L5X export (171).
    /// </summary>
    public class TagImportTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "TagImportTests-" + Guid.NewGuid().ToString("N") + ".L5X");

        public void Dispose()
        {
            File.Delete(file);
        }

        private ObservableCollection<VariableVM> Import(string tags)
        {
            File.WriteAllText(file, "<RSLogix5000Content SoftwareRevision=\"30.00\" TargetType=\"Controller\"><Controller Name=\"PLC\">" + tags + "</Controller></RSLogix5000Content>");
            var found = new ObservableCollection<VariableVM>();
            Assert.True(new ReadDataFromL5X().ImportTagsFromL5XFile(file, false, ref found));
            return found;
        }

        [Fact]
        public void ControllerAndProgramTagsOfPanelTypesAreImported()
        {
            var found = Import("<Tags><Tag Name=\"Speed\" TagType=\"Base\" DataType=\"DINT\" ExternalAccess=\"Read/Write\"><Description>rpm</Description></Tag>"
                + "<Tag Name=\"Run\" TagType=\"Base\" DataType=\"BOOL\" ExternalAccess=\"Read Only\"/>"
                + "<Tag Name=\"RunAlias\" TagType=\"Alias\" ExternalAccess=\"Read/Write\"/>"
                + "<Tag Name=\"Axis\" TagType=\"Base\" DataType=\"AXIS_CIP_DRIVE\" ExternalAccess=\"Read/Write\"/>"
                + "<Tag Name=\"Hidden\" TagType=\"Base\" DataType=\"INT\" ExternalAccess=\"None\"/></Tags>"
                + "<Programs><Program Name=\"Main\"><Tags><Tag Name=\"Count\" TagType=\"Base\" DataType=\"INT\" ExternalAccess=\"Read/Write\"/></Tags></Program></Programs>");

            Assert.Equal(new[] { "Speed|Speed|DINT|Read/Write|rpm", "Run|Run|BOOL|Read|", "Main.Count|Program:Main.Count|INT|Read/Write|" },
                found.Select(v => string.Join("|", v.TagName, v.Address, v.DataType, v.Access, v.Comment)));
            var selector = new TagSelectorVM();
            foreach (var variable in found)
            {
                variable.IsSelect = true;
                selector.Variables.Add(variable);
            }
            Assert.Equal(new[] { "32 bit integer", "Boolean", "16 bit integer" }, selector.GetAllSelectVariables().Select(v => v.DataType));
        }

        [Fact]
        public void AFileWithoutTagsImportsNothing()
        {
            Assert.Empty(Import("<Tags/>"));
        }

        [Fact]
        public void FilesOfControllerSoftwareNewerThan31AreRefused()
        {
            var reader = new ReadDataFromL5X();

            Assert.True(reader.CheckVesion(XElement.Parse("<RSLogix5000Content SoftwareRevision=\"31.00\"/>")));
            Assert.False(reader.CheckVesion(XElement.Parse("<RSLogix5000Content SoftwareRevision=\"32.00\"/>")));
            Assert.False(reader.CheckVesion(XElement.Parse("<RSLogix5000Content/>")));
        }
    }
}
