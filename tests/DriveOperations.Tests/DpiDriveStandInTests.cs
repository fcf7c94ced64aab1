using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DpiDriveStandIn;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.OperationComponents;
using LORLEVEX.OperationComponents.StdDrive;
using LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DPI;
using LORLEVEX.Utilities;
using Xunit;

namespace DriveOperations.Tests
{
    /// <summary>
    /// Download, upload and compare of a DPI drive on the live DPI drive stand-in: the drive's node is
    /// made from the catalog on the stand-in connection, the stand-in's state from the offline drive
    /// definition (family 0x31: identity, four parameters, the status diagnostic item, one language).
    /// </summary>
    public sealed class DpiDriveStandInTests : IDisposable
    {
        private const string Ops = "LORLEVEX.OperationComponents.StdDrive";

        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "DpiDriveStandIn-" + Guid.NewGuid().ToString("N"));
        private readonly ObjectCatalog m_previousCatalog = ObjectCatalog.Default;

        public void Dispose() => DpiStandInDrive.Restore(m_previousCatalog, m_folder);

        // Values: P1 8.0 s, P2 12.0 s, P3 460 V, P4 60.0 Hz.
        private string WriteCatalogAndDrive() => DpiStandInDrive.Write(m_folder, 0x31, "DPI Stand-in",
            new[] { (1, "81103", "1,E10,64", "Accel Time 1", "Secs", "50"), (2, "81103", "1,E10,64", "Decel Time 1", "Secs", "78"),
                    (3, "80103", "0,3E8,1E0", "Motor NP Volts", "VAC", "1CC"), (4, "81103", "0,FA0,258", "Maximum Freq", "Hz", "258") },
            (Path.Combine("T3", "S1", "B1", "O_5AA399F7.iux"),
                string.Concat(new[] { "DpiDownload", "DpiPortDifferences", "StdDriveDownloadDifferences", "DpiDrive", "DpiSignatureCrcVerification" }
                    .Select(t => "<Helper ID=\"" + t + "\" Type=\"" + Ops + "." + t + "\" Assembly=\"" + Ops + "\" />")) +
                "<DifferenceViewModel ID=\"Parameters\" Type=\"" + Ops + ".Presentation.ViewModels.DPI.ParametersViewModel\" Assembly=\"" + Ops + "\" />"));

        private static IDpiNode Load(string file)
        {
            Response<INode> loaded = new IuuxImport().Import(file, null);
            Assert.True(loaded.Result.IsSuccess(), "the drive file did not load");
            return (IDpiNode)loaded.Data;
        }

        private static string Value(INode node, ushort number) => ((IDpiNode)node).Ports[0].DefaultModule.Parameters.Items[number].ScaledValue.Data.String;

        /// <summary>Runs a workflow; an error question fails it; the compare view's parameter rows are noted.</summary>
        private static void Run(Workflow workflow, IWorkflowConfiguration config, List<string> rows)
        {
            var asked = new List<string>();
            using (var token = new TaskToken())
            {
                token.UserInput.InputRequested += (s, e) =>
                {
                    if (e.InputRequest is ErrorMessage error)
                    {
                        asked.Add(error.Error.Message);
                        error.Response = MessageInputButtons.Cancel;
                    }
                    else if (e.InputRequest is CompareViewModel compare)
                    {
                        rows.AddRange(compare.DifferencesList.SelectMany(p => p.DifferenceSelections).OfType<ParametersViewModel>()
                            .SelectMany(v => v.ParameterDataGridObjects).Select(r => r.Header + ": " + r.ProjectText + " / " + r.ConfiguredText));
                        compare.ProcessUserInput(UserInput.Finish);
                    }
                };
                workflow.Initialize(config, null);
                try { workflow.Run(token); }
                catch (OperationCanceledException) { }
            }
            Assert.Empty(asked);
        }

        [Fact]
        public void DownloadUploadAndCompareWithTheStandInDrive()
        {
            string file = WriteCatalogAndDrive();
            INode project = Load(file);
            var drive = DpiDriveState.FromNode(Load(file));
            var connection = new DpiDriveConnection(drive);
            Assert.True(connection.Open("DPI stand-in").IsSuccess());
            INode online = ObjectCatalog.Default.GetNode(((IDpiNode)project).Ports[0].Real.ModuleId, connection, n => { }).Data;
            using (var token = new TaskToken())
                online.UploadConfigData(token);

            var item = ((IDpiNode)project).Ports[0].DefaultModule.Parameters.Items[3].ScaledValue;
            Assert.True(item.SynchronousWrite(item.TryGetValue("400").Data).IsSuccess());
            var config = new WorkflowConfiguration(project, online);
            var rows = new List<string>();

            // The download loads the defaults (P1, P2 10.0 s, P3 480 V, P4 60.0 Hz), then writes what differs from them.
            Run(new Download(), config, rows);
            Assert.Equal(new long[] { 80, 120, 400, 600 }, drive.Ports[0].Parameters.Values.Select(p => p.Value));

            Run(new UploadDevice(), config, rows);
            Run(new Compare(), config, rows);
            Assert.Equal("400", Value(online, 3));
            Assert.Empty(rows);

            rows.Clear();
            drive.Ports[0].Parameters[4].Value = 500;
            Run(new Compare(), config, rows);
            Assert.Contains("4 - Maximum Freq: 60.0 Hz / 50.0 Hz", rows);
        }

    }
}
