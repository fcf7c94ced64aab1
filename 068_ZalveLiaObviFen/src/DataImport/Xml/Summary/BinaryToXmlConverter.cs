/*
 * Turns a binary project file into a folder of XML files and returns that folder's path, or null
 * on failure. Depending on a setting, it either converts in process or runs a separate legacy
 * converter executable with a timeout. The in-process path deserializes the binary envelope and
 * adds missing connection rows to its data set. It then converts the envelope, serializes it into
 * the folder through a stub service provider, and writes a Summary.xml naming the root elements to
 * import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DataImport;
using ZalveLia.ObviFen.Control.Iec61131;
using static ZalveLia.ObviFen.ProjectStructure;

namespace ZalveLia.ObviFen.DataImport.Xml.Summary
{
    public class BinaryToXmlConverter
    {
        public static string UpdateBinaryToXml(string binaryFile)
        {
            // A random name such as "abc12.xyz" becomes "abc12_xyz", giving a dot-free folder name
            // under the temp directory.
            var destination = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName().Replace(".", "_"));
            if (!Isa5Settings.Current.UseLegacyConverter)
            {
                return UpdateBinaryToXml(binaryFile, destination);
            }
            var startInfo = new ProcessStartInfo();
            // The legacy converter is expected in a LegacyConverter subfolder beside the calling
            // assembly.
            var dllPath = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
            startInfo.FileName = Path.Combine(dllPath, @"LegacyConverter",
                @"ZalveLia.ObviFen.LegacyConverter.exe");
            startInfo.Arguments = string.Format("\"{0}\" \"{1}\"", binaryFile, destination);
            startInfo.WorkingDirectory = Path.GetTempPath();
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            using (var proc = new Process())
            {
                proc.StartInfo = startInfo;
                proc.Start();
                // The timeout is in milliseconds. If the process is still running when it expires,
                // the process is killed and null is returned; otherwise the destination is
                // returned.
                var failed = !proc.WaitForExit(Isa5Settings.Current.BinaryToXmlConversionTimeout);
                if (failed)
                {
                    proc.Kill();
                    return null;
                }
                return destination;
            }
        }

        /// <summary>
        /// Returns null when no channel or envelope converter is available, when deserialization
        /// yields nothing, or when conversion yields nothing.
        /// </summary>
        public static string UpdateBinaryToXml(string binaryFile, string destination)
        {
            // Update binary program
            IAcfEnvelope newEnvelope = null;
            using (var stream = File.OpenRead(binaryFile))
            {
                IAcfEnvelope oldEnvelope = null;
                var library = new Isa5Library();
                var portFactory = (IAcfPortFactory)library.GetService(typeof(IAcfPortFactory));
                var channel = portFactory.CreateDistributionChannel(stream, AcfProductionLayout.Binary);
                if (channel != null)
                {
                    oldEnvelope = channel.Deserialize();
                }
                if (oldEnvelope != null)
                {
                    var converter = portFactory.CreateEnvelopeConverter();
                    if (converter != null)
                    {
                        // The old data set is patched before conversion so the converted envelope
                        // carries the added rows.
                        ApplyComplementaryOperations(oldEnvelope as AcfDataBox);
                        newEnvelope = converter.Convert(oldEnvelope);
                    }
                }
            }
            // Save in XML file
            if (newEnvelope != null)
            {
                return SerializeEnvelopeToXml(newEnvelope, destination);
            }
            return null;
        }

        /// <summary>
        /// Adds rows only when none already match, so running it again adds no duplicates. If an
        /// ETCP network exists and no parameter row anywhere is named IPAddress, one is added for
        /// it. The same applies to CIPNetwork and CipPath. The first configuration is then linked
        /// to the CIP network's DPM row through a Connections row.
        /// </summary>
        private static void ApplyComplementaryOperations(AcfDataBox newEnvelope)
        {
            DataSet dataSet = newEnvelope.DataSet;
            var conParaTable = dataSet.Tables["ConnectPara"] as ConnectParaDataTable;
            // Without the ConnectPara table nothing is patched, including the connection link.
            if (conParaTable == null) return;
            var networkTable = dataSet.Tables["Network"] as NetworkDataTable;
            if (networkTable != null)
            {
                // ETCP
                NetworkRow ethNetworkRow = networkTable.OfType<NetworkRow>().FirstOrDefault(n => n.Name == "ETCP");
                if (ethNetworkRow != null)
                {
                    // The check covers the whole table, not just rows belonging to this network.
                    if (!conParaTable.OfType<ConnectParaRow>().Any(row => string.Equals(row.Name, "IPAddress")))
                    {
                        conParaTable.AddConnectParaRow("IPAddress", ethNetworkRow, 1, 7, "", 1, "IP address or Computer name", false, true);
                    }
                }
                // CIP
                NetworkRow cipNetworkRow = networkTable.OfType<NetworkRow>().FirstOrDefault(n => n.Name == "CIPNetwork");
                if (cipNetworkRow != null)
                {
                    if (!conParaTable.OfType<ConnectParaRow>().Any(row => string.Equals(row.Name, "CipPath")))
                    {
                        conParaTable.AddConnectParaRow("CipPath", cipNetworkRow, 1, 7, "\"\"", 1, "", false, true);
                    }
                    // Link configuration with CIP
                    var dpmNTable = dataSet.Tables["DPM Network"] as DPM_NetworkDataTable;
                    var configTable = dataSet.Tables["Configurations"] as ConfigurationsDataTable;
                    if (dpmNTable != null && configTable != null)
                    {
                        var cipNetwork =
                            dpmNTable.OfType<DPM_NetworkRow>().FirstOrDefault(n => n.NetworkRow == cipNetworkRow);
                        // Only the first configuration row is linked.
                        var configRow = configTable.OfType<ConfigurationsRow>().FirstOrDefault();
                        if (cipNetwork != null && configRow != null)
                        {
                            var connTable = dataSet.Tables["Connections"] as ConnectionsDataTable;
                            if (connTable != null)
                            {
                                if (!connTable.OfType<ConnectionsRow>()
                                    .Any(row => row.ConfigurationsRow == configRow && row.DPM_NetworkRow == cipNetwork))
                                {
                                    connTable.AddConnectionsRow(cipNetwork, configRow);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs the first root element's Root to be an Isa5Library; otherwise nothing is
        /// serialized and null is returned, though the folder has already been created.
        /// </summary>
        private static string SerializeEnvelopeToXml(IAcfEnvelope envelope, string destination)
        {
            Directory.CreateDirectory(destination);
            var root = envelope.GetRootElements().FirstOrDefault();
            if (root == null) return null;
            var library = root.Root as Isa5Library;
            if (library == null) return null;
            // Serialization runs against the stub services, so framework output goes to the silent
            // sink.
            library.SetServiceProvider(GetServiceProviderStub());
            var args = new AcfCorePortArguments();
            args.FilePath = destination;
            args.Recursive = true;
            args.IsIncludingAnnex = true;
            library.InnerEnvelope = envelope;
            library.Serialize(args);
            var summary = new XSummary();
            summary.ProjectFile = library.FileDefaultName + library.FileDefaultExtension;
            var variablesParents = new HashSet<IAcfSymbolicElement>(
                envelope.GetRootElements().OfType<IAcfVariable>().Select(v => v.Parent).OfType<IAcfSymbolicElement>().Distinct());
            // If any root elements are variables, only their distinct symbolic parents are listed,
            // with OnlyVariables set. Otherwise every symbolic root is listed whole.
            if (variablesParents.Any())
            {
                foreach (var parent in variablesParents)
                {
                    var root1 = new XRootElement();
                    root1.FullName = parent.FullName;
                    root1.OnlyVariables = true;
                    summary.Roots.Add(root1);
                }
            }
            else
            {
                foreach (var root2 in envelope.GetRootElements().OfType<IAcfSymbolicElement>())
                {
                    var root1 = new XRootElement();
                    root1.FullName = root2.FullName;
                    root1.OnlyVariables = false;
                    summary.Roots.Add(root1);
                }
            }
            var doc = new XDocument(summary.Element);
            doc.Save(Path.Combine(destination, "Summary.xml"));
            // Serialization messages are shown in one error dialog, but the destination is still
            // returned.
            if (args.Messages.Count > 0)
            {
                var sb = new StringBuilder();
                foreach (var msg in args.Messages)
                {
                    sb.AppendLine(msg);
                }
                MessageBox.Show(sb.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return destination;
        }

        /// <summary>
        /// Minimal container with a shell, a UI shell and the shared silent output instance.
        /// </summary>
        private static IServiceProvider GetServiceProviderStub()
        {
            var serviceProvider = new ServiceContainer();
            serviceProvider.AddService(typeof(IAcfShell), new AcfShell(serviceProvider), true);
            serviceProvider.AddService(typeof(SAcfUIShell), new AcfUIShell(serviceProvider));
            serviceProvider.AddService(typeof(IAcfOutput), Singleton<AcfVsOutput>.Instance);
            return serviceProvider;
        }
    }
}
