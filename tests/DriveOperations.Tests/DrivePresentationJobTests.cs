using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DpiDriveStandIn;
using LORLEVEX.DefaultPresentationBuilders;
using LORLEVEX.DefaultPresentationBuilders.DsiNode.StatusEvents;
using LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.FileGroups;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.CustomGroup;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using Xunit;

namespace DriveOperations.Tests
{
    /// <summary>
    /// The drive presentation models of an offline DPI and DSI drive, a port reset to its defaults and
    /// a custom parameter group. The parameter page (DpiParameters, DsiParameters) and the tool
    /// bar need WPF, which Mono lacks; their model calls are made here as they make them.
    /// </summary>
    [Collection("Drive files with groups")]
    public class DrivePresentationJobTests
    {
        private readonly DriveFilesWithGroups m_files;

        public DrivePresentationJobTests(DriveFilesWithGroups files)
        {
            m_files = files;
        }

        [Fact]
        public void TheStatusAndDeviceModelsOfADpiAndADsiDriveShowItsPortsAndGroups()
        {
            using (INode dpi = m_files.Load(m_files.DpiFile))
            using (INode dsi = m_files.Load(m_files.DsiFile))
            {
                var repository = new ModelRepository(new List<KeyValuePair<IRepositoryItemBuilder, object>>
                {
                    new KeyValuePair<IRepositoryItemBuilder, object>(new DpiDeviceStatusModel_Builder(), dpi),
                    new KeyValuePair<IRepositoryItemBuilder, object>(new DpiPresentationBuilder_DeviceType(), dpi),
                    new KeyValuePair<IRepositoryItemBuilder, object>(new PresentationBuilder_DeviceInfo(), dpi),
                });
                var dsiRepository = new ModelRepository(new List<KeyValuePair<IRepositoryItemBuilder, object>>
                {
                    new KeyValuePair<IRepositoryItemBuilder, object>(new DsiDeviceStatusModel_Builder(), dsi),
                    new KeyValuePair<IRepositoryItemBuilder, object>(new DsiPresentationBuilder_DeviceType(), dsi),
                });

                var status = repository.Get<IDeviceStatusModel>();
                Assert.False(status.IsOnline);
                Assert.Equal("Demo DPI Drive", status.StatusEventPorts.Single().PortName);
                Assert.Equal("Demo DPI Drive 400V", repository.Get<IDeviceType>().DeviceType);
                Assert.False(repository.Get<IDeviceInfoModel>().IsOnline);
                Assert.Single(repository.Get<IDeviceInfoModel>().PortCollection);
                Assert.Equal(0, dsiRepository.Get<IDeviceStatusModel>().StatusEventPorts.Single().PortNumber);
                Assert.Equal("Demo DSI Drive", dsiRepository.Get<IDeviceType>().DeviceType);

                var dpiGroups = ((IDpiModule)dpi.PrimaryModule).Data.GetValue<IDpiFileGroupsClass>().Files.Values.Single().Groups.Values;
                Assert.Equal(new[] { "Ramps: 1,2", "Motor Data: 3" }, dpiGroups.Select(g => g.Name + ": " + string.Join(",", g.GroupParamters.Select(p => p.Instance))));
                var dsiGroups = ((IDsiModule)dsi.PrimaryModule).Data.GetValue<IDsiFileGroupsClass>().Files.Values.Single().Groups.Values;
                Assert.Equal(new ushort[] { 1, 2 }, dsiGroups.First().CustomElements.GetGroupParameters().Select(p => p.Instance));
            }
        }

        [Fact]
        public void ResettingAPortToDefaultsPutsBackTheDefaultOfAChangedParameter()
        {
            using (INode node = m_files.Load(m_files.DpiFile))
            {
                var accel = ((IDpiModule)node.PrimaryModule).Parameters.Items[1];
                Assert.True(accel.ScaledValue.SynchronousWrite(accel.ScaledValue.TryGetValue("7.5").Data).IsSuccess());
                Assert.Equal("7.5", accel.ScaledValue.Data.String);

                // DpiParameters.ResetToDefaults(0): the port's NVS command, written with its default.
                var command = ((IDpiNode)node).Ports[0].DefaultModule.DeviceInfo.Parameters.NvsCommandWrite;
                Assert.True(DriveFilesWithGroups.Pump(DataExtensions.WriteAsync(command, command.Default.Value)).IsSuccess());
                Assert.Equal("10.0", accel.ScaledValue.Data.String);
            }
        }

        [Fact]
        public void ACustomGroupNamedAndFilledInItsEditorIsThereWhenTheDriveIsLoadedAgain()
        {
            string saved = Path.Combine(m_files.Folder, "dsi-group.iuux");
            using (INode node = m_files.Load(m_files.DsiFile))
            {
                IDsiGroupItem custom = ((IDsiModule)node.PrimaryModule).Data.GetValue<IDsiFileGroupsClass>().Files.Values.Single().Groups.Values.Last();
                var editor = new CustomGroupViewModel();
                editor.Initialize(custom, new Host());
                editor.GroupName = "My Ramps";
                editor.AddCommand.Execute(editor.AllFilteredItems.Where(i => i.Number == 1 || i.Number == 3).Cast<object>().ToList());
                Assert.Equal(string.Empty, editor.ValidateGroupName());
                DriveFilesWithGroups.Pump(editor.WriteChanges().ContinueWith(t => t.IsCompleted));
                Assert.True(new IuuxExport().Export(node.PrimaryModule, FileCompatibility.Node, saved).IsSuccess());
            }

            using (INode node = m_files.Load(saved))
            {
                IDsiGroupItem custom = ((IDsiModule)node.PrimaryModule).Data.GetValue<IDsiFileGroupsClass>().Files.Values.Single().Groups.Values.Last();
                Assert.Equal("My Ramps", custom.Name);
                Assert.Equal(new ushort[] { 1, 3 }, custom.CustomElements.GetGroupParameters().Select(p => p.Instance));
            }
        }

        [Fact]
        public void TheOptionalPortModelOfADriveOnItsConnectionIsOnline()
        {
            ObjectCatalog previous = ObjectCatalog.Default;
            string folder = Path.Combine(m_files.Folder, "optional-port");
            try
            {
                string file = DpiStandInDrive.Write(folder, 0x33, "DPI Stand-in", new[] { (1, "81103", "1,E10,64", "Accel Time 1", "Secs", "50") });
                var connection = new DpiDriveConnection(DpiDriveState.FromNode((IDpiNode)new IuuxImport().Import(file, null).Data));
                Assert.True(connection.Open("DPI stand-in").IsSuccess());
                var project = (IDpiNode)new IuuxImport().Import(file, null).Data;
                using (INode online = ObjectCatalog.Default.GetNode(project.Ports[0].Real.ModuleId, connection, n => { }).Data)
                {
                    var repository = new ModelRepository(new List<KeyValuePair<IRepositoryItemBuilder, object>>
                    {
                        new KeyValuePair<IRepositoryItemBuilder, object>(new PresentationBuilder_OptionalPort(), online),
                    });
                    Assert.True(repository.Get<IOptionalPort>().IsOnline);
                }
            }
            finally
            {
                DpiStandInDrive.Restore(previous, folder);
            }
        }

        private sealed class Host : IParametersHelper
        {
            public event EventHandler<EventArgs<BasicMessage>> InputNeeded;

            public void FireInputNeeded(BasicMessage input)
            {
                InputNeeded?.Invoke(this, new EventArgs<BasicMessage>(input));
            }
        }
    }
}
