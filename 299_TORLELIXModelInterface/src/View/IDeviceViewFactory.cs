/*
 * Returns user controls and view models for each Guid category, exposes a monitor task manager,
 * and tracks the selected hot spot with a SelectedHotSpotChanged event.
 */
using System;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.ScannerTask;

namespace TORLELIX.ModelInterface.View
{
    public interface IDeviceViewFactory : IDisposable
    {
        object GetUserControl(Guid category);
        IViewModel GetViewModel(Guid category);

        IMonitorTaskManager MonitorTaskManager { get; }

        HotSpotCategory HotSpotSelection { get; set; }

        event EventHandler SelectedHotSpotChanged;

        void Cleanup();
    }
}
