using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.OperationComponents;
using LORLEVEX.OperationComponents.StdDrive;
using LORLEVEX.Utilities;
using Xunit;

namespace DriveOperations.Tests
{
    /// <summary>
    /// The download, compare and upload workflows on the DSI drive's helpers, as the object catalog
    /// lists them for the drive. The drive is the offline node of the drive file (no DSI connection
    /// here), so the download's write to the drive meets an absent drive.
    /// </summary>
    [Collection("Drive files with groups")]
    public class DsiDriveOperationsTests
    {
        private const string Ops = "LORLEVEX.OperationComponents.StdDrive";
        private readonly DriveFilesWithGroups m_files;

        public DsiDriveOperationsTests(DriveFilesWithGroups files)
        {
            m_files = files;
            string config4 = Path.Combine(files.Folder, "Config4");
            File.WriteAllText(Path.Combine(config4, "T3", "S2", "B1", "O_2D3D4B07.iux"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><Information><ParserRev>1</ParserRev>" +
                string.Concat(new[] { "DsiDownload", "DsiPortDifferences", "StdDriveDownloadDifferences", "DsiDrive" }
                    .Select(t => "<Helper ID=\"" + t + "\" Type=\"" + Ops + "." + t + "\" Assembly=\"" + Ops + "\" />")) +
                "<DifferenceViewModel ID=\"Parameters\" Type=\"" + Ops + ".Presentation.ViewModels.DSI.ParametersViewModel\" Assembly=\"" + Ops + "\" />" +
                "</Information>");
            typeof(ObjectCatalog).GetProperty("Default").GetSetMethod(true)
                .Invoke(null, new object[] { new ObjectCatalog(config4 + Path.DirectorySeparatorChar) });
        }

        private static IDsiParameterItem Parameter(INode node, ushort number) => ((IDsiModule)node.PrimaryModule).Parameters.Items[number];

        private static void Write(INode node, ushort number, string text)
        {
            var parsed = Parameter(node, number).ScaledValue.TryGetValue(text);
            Assert.True(Parameter(node, number).ScaledValue.SynchronousWrite(parsed.Data).IsSuccess());
        }

        /// <summary>Runs a workflow, answering its error questions in turn and noting the
        /// parameter rows of the compare view it shows.</summary>
        private static bool Run(Workflow workflow, IWorkflowConfiguration config, List<string> asked, List<string> rows, params MessageInputButtons[] answers)
        {
            var answer = new Queue<MessageInputButtons>(answers);
            using (var token = new TaskToken())
            {
                token.UserInput.InputRequested += (s, e) =>
                {
                    if (e.InputRequest is ErrorMessage error)
                    {
                        asked.Add(error.Error.Message);
                        error.Response = answer.Dequeue();
                    }
                    else if (e.InputRequest is CompareViewModel compare)
                    {
                        rows.AddRange(compare.DifferencesList.SelectMany(p => p.DifferenceSelections).OfType<BaseDataGridViewModel>()
                            .SelectMany(v => v.DataGridObjects ?? Enumerable.Empty<DataGridDisplayObject>()).Select(r => r.Header + ": " + r.ProjectText + " / " + r.ConfiguredText));
                        compare.ProcessUserInput(UserInput.Finish);
                    }
                };
                workflow.Initialize(config, null);
                try
                {
                    workflow.Run(token);
                    return true;
                }
                catch (OperationCanceledException)
                {
                    return false;
                }
            }
        }

        [Fact]
        public void DownloadPutsTheProjectInTheDrivesNodeAndAnAbsentDriveAsksRetryThenCancelEndsIt()
        {
            using (INode project = m_files.Load(m_files.DsiFile))
            using (INode drive = m_files.Load(m_files.DsiFile))
            {
                Write(project, 1, "7.5");
                var asked = new List<string>();

                bool finished = Run(new Download(), new WorkflowConfiguration(project, drive), asked, new List<string>(),
                    MessageInputButtons.Retry, MessageInputButtons.Cancel);

                Assert.False(finished);
                Assert.Equal(2, asked.Count);
                Assert.StartsWith("Error while writing", asked[0]);
                Assert.Equal("7.5", Parameter(drive, 1).ScaledValue.Data.String);
            }
        }

        [Fact]
        public void CompareListsOnlyTheParameterChangedOnTheDriveAndUploadingTheDeviceSideEqualsThem()
        {
            using (INode project = m_files.Load(m_files.DsiFile))
            using (INode drive = m_files.Load(m_files.DsiFile))
            {
                Write(drive, 2, "12.5");
                var config = new WorkflowConfiguration(project, drive);
                var rows = new List<string>();

                Assert.True(Run(new Compare(), config, null, rows));
                Assert.Equal("2 - Decel Time 1: 20.0 Secs / 12.5 Secs", rows.Single());

                var differences = config.DeviceConfiguration.GetDeviceConfiguration<IMergeDifferenceData>().GetPortDifferences(RecordTypes.AllConfig);
                foreach (var selection in differences.SelectMany(d => d.DifferenceSelections))
                    selection.DeviceSelected = true;
                config.WorkflowInfo.SetMergeDataInfo(new MergeDataInfo(differences, drive));
                Assert.True(Run(new UploadSelections(), config, null, null));

                Assert.Equal("12.5", Parameter(project, 2).ScaledValue.Data.String);
                rows.Clear();
                Assert.True(Run(new Compare(), config, null, rows));
                Assert.Empty(rows);
            }
        }

        [Fact]
        public void ADifferenceWithNeitherSideChosenChangesNeitherNode()
        {
            using (INode project = m_files.Load(m_files.DsiFile))
            using (INode drive = m_files.Load(m_files.DsiFile))
            {
                Write(drive, 2, "12.5");
                var config = new WorkflowConfiguration(project, drive);
                var differences = config.DeviceConfiguration.GetDeviceConfiguration<IMergeDifferenceData>().GetPortDifferences(RecordTypes.AllConfig);
                foreach (var selection in differences.SelectMany(d => d.DifferenceSelections))
                    selection.DeviceSelected = false;
                config.WorkflowInfo.SetMergeDataInfo(new MergeDataInfo(differences, drive));

                Assert.True(Run(new UploadSelections(), config, null, null));

                Assert.Equal("20.0", Parameter(project, 2).ScaledValue.Data.String);
                Assert.Equal("12.5", Parameter(drive, 2).ScaledValue.Data.String);
            }
        }
    }
}
