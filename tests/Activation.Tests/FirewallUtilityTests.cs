using System;
using System.Collections;
using System.IO;
using System.Xml;
using NetFwPublicTypeLib;
using NUnit.Framework;
using SolviTo.WFCU;

namespace Activation.Tests
{
    /// <summary>
    /// The firewall configuration utility (070) on the firewall stand-in: a product's control file
    /// is validated, merged, compared with the firewall and applied.
    /// </summary>
    [TestFixture]
    public class FirewallUtilityTests
    {
        private string folder;

        [OneTimeSetUp]
        public void UseOwnFirewall()
        {
            this.folder = Path.Combine(Path.GetTempPath(), "wfcu-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.folder);
            Environment.SetEnvironmentVariable("NETFW_STANDIN_FILE", Path.Combine(this.folder, "firewall.xml"));
        }

        [OneTimeTearDown]
        public void RemoveFiles()
        {
            Directory.Delete(this.folder, true);
        }

        private string ControlFile(string name, string body)
        {
            string file = Path.Combine(this.folder, name);
            File.WriteAllText(file, "<FirewallConfig xmlns=\"urn://www.factorytalk.net/schema/2004/WFCU\"><DisplayName xml:lang=\"en\">"
                + name + "</DisplayName>" + body + "</FirewallConfig>");
            return file;
        }

        private static XmlDocument Changes(params string[] files)
        {
            var validated = new ArrayList();
            foreach (string file in files)
                validated.Add(WFCUHelpers.ValidateAndLocalize(file));
            var master = new FormMasterControlFile(validated);
            Assert.IsTrue(master.FormFile());
            var changes = new FormChangesFile(master.MasterFile);
            Assert.IsTrue(changes.FormFile());
            return changes.bChangesExist ? changes.ChangesFile : null;
        }

        private static XmlNodeList Select(XmlDocument doc, string xpath)
        {
            var nsm = new XmlNamespaceManager(doc.NameTable);
            nsm.AddNamespace("w", WFCUHelpers.WFCUNamespaceURI);
            return doc.SelectNodes(xpath, nsm);
        }

        /// <summary>
        /// WFCU /I product.wfcu, accepted: both ports of the product are listed, opened in the
        /// firewall, and a second run finds nothing left to change.
        /// </summary>
        [Test]
        public void ProductPortsAreListedAndOpened()
        {
            string file = ControlFile("Ports.wfcu",
                "<PortExceptionList><PortException id=\"Data\" portNumber=\"44818\" portType=\"TCP\"/><PortException id=\"Discovery\" portNumber=\"2222\" portType=\"UDP\"/></PortExceptionList>");
            XmlDocument changes = Changes(file);
            Assert.AreEqual(2, Select(changes, "//w:PortException").Count);
            Assert.AreEqual("Ports.wfcu", ((XmlElement)Select(changes, "//w:PortException")[0]).GetAttribute("product"));

            var text = new MemoryStream();
            WFCUHelpers.FormatWFCUasText(changes, text);
            StringAssert.Contains("Ports.wfcu: Discovery 2222 UDP", System.Text.Encoding.UTF8.GetString(text.ToArray()));

            Assert.IsTrue(new ApplyChangesToFirewall(changes).ApplyChanges());
            Assert.IsTrue(FWWrapper.GlobalInstance.GetOpenPort(44818, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP).Enabled);
            Assert.IsTrue(FWWrapper.GlobalInstance.GetOpenPort(2222, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP).Enabled);
            Assert.IsNull(Changes(file));
        }

        /// <summary>A control file that names no ports: only its program is a change, and the empty port list is dropped.</summary>
        [Test]
        public void FileWithoutPortsChangesOnlyItsProgram()
        {
            string program = Path.Combine(this.folder, "monitor.exe");
            File.WriteAllText(program, string.Empty);
            string file = ControlFile("NoPorts.wfcu",
                "<ProcessExceptionList><ProcessException pathName=\"" + program + "\" treatAs=\"absFilePath\"/></ProcessExceptionList>");
            XmlDocument changes = Changes(file);
            Assert.AreEqual(0, Select(changes, "//w:PortExceptionList").Count);
            Assert.AreEqual(1, Select(changes, "//w:ProcessException").Count);

            Assert.IsTrue(new ApplyChangesToFirewall(changes).ApplyChanges());
            Assert.IsTrue(FWWrapper.GlobalInstance.GetAuthorizedApp(program).Enabled);
        }

        /// <summary>
        /// Ports out of range or of another type are left out, and the change window's page says so: the file's
        /// only other entries are these, so the input is questionable and there is nothing to change.
        /// </summary>
        [Test]
        public void LeftOutPortsAreShownInTheChangeWindow()
        {
            string file = ControlFile("OddPorts.wfcu",
                "<PortExceptionList><PortException id=\"Huge\" portNumber=\"70000\" portType=\"TCP\"/><PortException id=\"Stream\" portNumber=\"2222\" portType=\"SCTP\"/></PortExceptionList>");
            var master = new FormMasterControlFile(new ArrayList { WFCUHelpers.ValidateAndLocalize(file) });
            Assert.IsTrue(master.FormFile());
            var changes = new FormChangesFile(master.MasterFile);
            Assert.IsTrue(changes.FormFile());
            Assert.IsFalse(changes.bChangesExist);
            Assert.IsTrue(changes.bQuestionableInput);

            var html = new MemoryStream();
            WFCUHelpers.FormatWFCUasHTML(changes.ChangesFile, html);
            string page = System.Text.Encoding.UTF8.GetString(html.ToArray());
            StringAssert.Contains("OddPorts.wfcu: Questionable Input", page);
            StringAssert.Contains("Invalid port number = 70000", page);
            StringAssert.Contains("Invalid port type = SCTP", page);
        }

        /// <summary>A port number that is no number is refused when the file is read (the Director reports ERR_DATA).</summary>
        [Test]
        public void InvalidControlFileIsRefused()
        {
            string file = ControlFile("Bad.wfcu", "<PortExceptionList><PortException id=\"X\" portNumber=\"port\" portType=\"TCP\"/></PortExceptionList>");
            Assert.Catch(() => WFCUHelpers.ValidateAndLocalize(file));
        }
    }
}
