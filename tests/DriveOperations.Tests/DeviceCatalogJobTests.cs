using System.IO;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using SELDALOR.DeviceManager;
using Xunit;

namespace DriveOperations.Tests
{
    /// <summary>
    /// The device manager's drive catalog, and a drive taken from it, saved to .iuux and imported
    /// back as the device node's save and the .iuux import do.
    /// </summary>
    [Collection("Drive files with groups")]
    public class DeviceCatalogJobTests
    {
        private readonly DriveFilesWithGroups m_files;

        public DeviceCatalogJobTests(DriveFilesWithGroups files)
        {
            m_files = files;
        }

        [Fact]
        public void TheCatalogListsTheModelsDrivesAndOneRoundTripsThroughIuux()
        {
            var items = new UdcCatalogService().GetCatalogItems();
            Assert.Contains(items, i => i.Name == "Demo DPI Drive 400V");
            Assert.Contains(items, i => i.Name.StartsWith("Demo DSI Drive"));
            Assert.All(items, i => Assert.Equal(typeof(IdfCamLibrary), i.CamType));

            string file = Path.Combine(m_files.Folder, "catalog-drive.iuux");
            var item = items.First(i => i.Name == "Demo DPI Drive 400V");
            using (INode node = ((INewDeviceData)item.CatalogItemData).CreateMe(n => { }).Data)
            {
                var value = ((IDpiParameterItem)((IStdDriveModule)node.PrimaryModule).Parameters.Items[1]).ScaledValue;
                Assert.True(value.SynchronousWrite(value.TryGetValue("7.5").Data).IsSuccess());
                Assert.True(new IuuxExport().Export(node.PrimaryModule, FileCompatibility.Node, file).IsSuccess());
            }

            var imported = FileImportExport.ImportNode(file, n => { });
            Assert.True(imported.Result.IsSuccess());
            using (INode node = imported.Data)
            {
                Assert.Equal("7.5", ((IDpiParameterItem)((IStdDriveModule)node.PrimaryModule).Parameters.Items[1]).ScaledValue.Data.String);
            }
        }
    }
}
