using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;
using ZalveLia.JALRITO.ControllerInfoProvider.Vsx;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model;

namespace Workbench.Tests
{
    /// <summary>
    /// The controller information package (216) as the shell initializes it, asked by the import
    /// for its validator before an imported configuration replaces one of the project.
    /// </summary>
    public class ControllerInfoProviderTests
    {
        [Fact]
        public void ImportOfAnotherControllersConfigurationIsRefused()
        {
            var package = new CcwControllerInfoProviderPackage();
            typeof(CcwControllerInfoProviderPackage).GetMethod("Initialize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(package, null);
            var validator = (IIsa5XmlImportValidator)((IServiceProvider)package).GetService(typeof(IIsa5XmlImportValidator));
            var destination = Configuration("2080-LC50-24QWB");

            var refused = validator.Validate(ImportFile("2080-LC50-48QWB"), destination).Single();
            Assert.False(refused.IsValid);
            Assert.Contains("2080-LC50-48QWB", refused.Message);
            Assert.True(validator.Validate(ImportFile("2080-LC50-24QWB"), destination).Single().IsValid);
        }

        private static XElement ImportFile(string controller)
        {
            return new XElement("Configuration", new XAttribute("Name", "Controller"), new XAttribute("TargetName", controller));
        }

        // A configuration of the project database, made for the named controller.
        private static Isa5Configuration Configuration(string controller)
        {
            var project = new ProjectStructure();
            var target = project.Target.NewTargetRow();
            target["Name"] = controller;
            project.Target.Rows.Add(target);
            var row = project.Configurations.NewConfigurationsRow();
            row["Name"] = "Controller";
            row["RefTarget"] = target["RefTarget"];
            project.Configurations.AddConfigurationsRow(row);
            return (Isa5Configuration)row.GetType().GetMethod("GetWrapper", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(row, null);
        }
    }
}
