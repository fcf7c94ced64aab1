using System;
using System.IO;
using System.Xml;
using NUnit.Framework;
using SolviTo.WFCU;

namespace Activation.Tests
{
    /// <summary>The firewall configuration utility's warnings on the results page, for names with markup characters.</summary>
    [TestFixture]
    public class WfcuPageRegressionTests
    {
        private string folder;

        [OneTimeSetUp]
        public void MakeFolder()
        {
            this.folder = Path.Combine(Path.GetTempPath(), "wfcu-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.folder);
        }

        [OneTimeTearDown]
        public void RemoveFolder()
        {
            Directory.Delete(this.folder, true);
        }

        private string ControlFile(string name, string body)
        {
            string file = Path.Combine(this.folder, name);
            File.WriteAllText(file, "<FirewallConfig xmlns=\"urn://www.factorytalk.net/schema/2004/WFCU\"><DisplayName xml:lang=\"en\">Tools</DisplayName>"
                + body + "</FirewallConfig>");
            return file;
        }

        /// <summary>A left-out port of a file named R&amp;D.wfcu: the warning keeps the names as text.</summary>
        [Test]
        public void LeftOutPortOfAFileWithAnAmpersandIsShown()
        {
            string file = ControlFile("R&D.wfcu",
                "<PortExceptionList><PortException id=\"Data &amp; Log\" portNumber=\"70000\" portType=\"TCP\"/><PortException id=\"Ok\" portNumber=\"2222\" portType=\"TCP\"/></PortExceptionList>");
            XmlDocument doc = WFCUHelpers.ValidateAndLocalize(file);
            StringAssert.Contains("R&D.wfcu: Questionable Input", doc.DocumentElement.InnerText);
            StringAssert.Contains("Data & Log", doc.DocumentElement.InnerText);
        }

        /// <summary>A missing program of a file named A&amp;B.wfcu, in a folder named a&amp;b: the warning keeps the names as text.</summary>
        [Test]
        public void MissingProgramWithAnAmpersandIsShown()
        {
            string program = Path.Combine(this.folder, "a&b", "missing.exe");
            string file = ControlFile("A&B.wfcu",
                "<ProcessExceptionList><ProcessException pathName=\"" + program.Replace("&", "&amp;") + "\" treatAs=\"absFilePath\"/></ProcessExceptionList>");
            XmlDocument doc = WFCUHelpers.ValidateAndLocalize(file);
            StringAssert.Contains("A&B.wfcu: Questionable Input", doc.DocumentElement.InnerText);
            StringAssert.Contains(program, doc.DocumentElement.InnerText);
        }
    }
}
