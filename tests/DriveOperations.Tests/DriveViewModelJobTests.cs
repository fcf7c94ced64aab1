using System;
using System.Collections.Generic;
using LORLEVEX.DefaultPresentationBuilders;
using LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList;
using LORLEVEX.Model.Core;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfDriveViews.ViewModels;
using LORLEVEX.WpfViews.EventAggregator;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using Xunit;

namespace DriveOperations.Tests
{
    /// <summary>
    /// The view models behind the device window's dashboard (device views) and the drive's device
    /// information page (drive views), on the models of an offline drive; the views are WPF.
    /// </summary>
    [Collection("Drive files with groups")]
    public class DriveViewModelJobTests
    {
        private readonly DriveFilesWithGroups m_files;

        public DriveViewModelJobTests(DriveFilesWithGroups files)
        {
            m_files = files;
        }

        [Fact]
        public void TheDashboardShowsTheDrivesStatusAndTheInfoPageAsksToGoOnline()
        {
            using (INode dpi = m_files.Load(m_files.DpiFile))
            {
                var repository = new ModelRepository(new List<KeyValuePair<IRepositoryItemBuilder, object>>
                {
                    new KeyValuePair<IRepositoryItemBuilder, object>(new DpiPresentationBuilder_DeviceStatus(), dpi),
                    new KeyValuePair<IRepositoryItemBuilder, object>(new PresentationBuilder_DeviceInfo(), dpi),
                });
                repository.AddItemToRepository<IEventScopes>(new EventScopes());

                var dashboard = new DashboardPageLayoutViewModel(repository);
                var status = Assert.IsType<DeviceStatusViewModel>(dashboard.DeviceStatusVM);
                Assert.False(status.IsFaulted);

                var info = new DeviceInfoViewModel(repository, Guid.NewGuid());
                Assert.False(info.IsOnline);
                Assert.True(info.IsPageOnlineMessageVisible);
                Assert.Empty(info.PortCardViewModels);
            }
        }
    }
}
