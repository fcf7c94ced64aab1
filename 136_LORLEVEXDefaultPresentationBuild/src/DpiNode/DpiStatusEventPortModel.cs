/*
 * Builds the status event view of one DPI port: one DpiStatusEventModel for each status event item
 * of the port's default module, listed in StatusEventModels. All these models share a single
 * MultiUpdater created here with an infinite interval. Nothing updates until EnableLiveUpdates
 * sets 500 ms, and DisableLiveUpdates stops every model at once.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using System;
using System.Collections.ObjectModel;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    public class DpiStatusEventPortModel : IStatusEventPort
    {
        public string PortName => m_deviceInfo.FamilyText;
        public int PortNumber => m_deviceInfo.PortNumber;

        public ObservableCollection<IStatusEventModel> StatusEventModels => m_statusEventModels;

        public DpiStatusEventPortModel(IDpiPort port)
        {
            // Must run before LoadStatusEventModels, because each model subscribes to m_updater
            // and registers items with it.
            InitializeMultiUpdater(port.Node);

            m_port = port;
            m_helpFilePath = m_port.Node.GetDeviceHelpLocation(m_port.BasicId);

            m_deviceInfo = m_port.DefaultModule.DeviceInfo;

            LoadStatusEventModels();
        }

        public void EnableLiveUpdates()
        {
            m_updater.UpdateInterval = TimeSpan.FromMilliseconds(m_TimeInterval);
        }

        public void DisableLiveUpdates()
        {
            m_updater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
        }

        private void InitializeMultiUpdater(IDpiNode node)
        {
            m_updater = new MultiUpdater(node);
            m_updater.CallbackData = CallbackData.OnlyChanged;
            m_updater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
        }

        private void LoadStatusEventModels()
        {
            // Cleared first, so a second call replaces the models instead of appending to them.
            m_statusEventModels.Clear();

            foreach (IDpiStatusEventItem item in m_port.DefaultModule.StatusEvent.Items)
            {
                // Every model receives the same updater instance.
                m_statusEventModels.Add(new DpiStatusEventModel(item, m_port, m_updater));
            }
        }

        private string m_helpFilePath;
        private IStdDriveDeviceInfoClass m_deviceInfo;
        private IDpiPort m_port;

        private MultiUpdater m_updater;

        private readonly ObservableCollection<IStatusEventModel> m_statusEventModels = new ObservableCollection<IStatusEventModel>();

        private const double m_TimeInterval = 500d;
    }
}
