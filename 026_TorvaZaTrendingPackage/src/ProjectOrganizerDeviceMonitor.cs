using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using ZalveLia.Acf.Core.Authoring;
using SELDALOR.DeviceManager;
using TorvaZa.TrendingPackage.Extensions;

namespace TorvaZa.TrendingPackage
{
    /// <summary>
    /// Watches the devices of the solution's project organizer (drives, and the Micro800 controller)
    /// for the trend windows: every polling period it compares them with the last look and reports
    /// devices added, removed, renamed, and connected or disconnected.
    /// </summary>
    public class ProjectOrganizerDeviceMonitor
    {
        private readonly IAcfSolution m_solution;
        private readonly DispatcherTimer m_timer;
        private Dictionary<string, ProjectOrganizerDevice> m_devices = new Dictionary<string, ProjectOrganizerDevice>();

        private ProjectOrganizerDeviceMonitor(IAcfSolution solution)
        {
            m_solution = solution;
            m_timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(Constants.ConnectionStatusPollingFrequency) };
            m_timer.Tick += (sender, e) => Poll();
        }

        public static ProjectOrganizerDeviceMonitor Instance { get; private set; }

        public event EventHandler<DeviceMonitorEventArgs> OnDeviceAdded;
        public event EventHandler<DeviceMonitorEventArgs> OnDeviceRemoved;
        public event EventHandler<DeviceMonitorEventArgs> OnDeviceConnectionStatusChanged;
        public event EventHandler<DeviceNodeRenamedEventArgs> OnDeviceRenamed;

        /// <summary>
        /// Watches the given solution from now on; the handlers of the previous monitor move over to it.
        /// </summary>
        public static void Initialize(IAcfSolution solution)
        {
            var previous = Instance;
            Instance = new ProjectOrganizerDeviceMonitor(solution);
            if (previous != null)
            {
                previous.m_timer.Stop();
                Instance.OnDeviceAdded = previous.OnDeviceAdded;
                Instance.OnDeviceRemoved = previous.OnDeviceRemoved;
                Instance.OnDeviceConnectionStatusChanged = previous.OnDeviceConnectionStatusChanged;
                Instance.OnDeviceRenamed = previous.OnDeviceRenamed;
            }
        }

        public void Start()
        {
            m_devices = GetDevices().ToDictionary(d => d.Id);
            m_timer.Start();
        }

        public void Stop()
        {
            m_timer.Stop();
        }

        /// <summary>
        /// Compares the devices now in the solution with those of the last look.
        /// </summary>
        internal void Poll()
        {
            var now = GetDevices().ToDictionary(d => d.Id);
            foreach (var device in now.Values)
            {
                if (!m_devices.TryGetValue(device.Id, out var before))
                {
                    OnDeviceAdded?.Invoke(this, new DeviceMonitorEventArgs(device.Id, device.Connected, device.Parameters));
                    continue;
                }
                if (before.Name != device.Name)
                {
                    OnDeviceRenamed?.Invoke(this, new DeviceNodeRenamedEventArgs(device.Id, device.Name));
                }
                if (before.Connected != device.Connected)
                {
                    OnDeviceConnectionStatusChanged?.Invoke(this, new DeviceMonitorEventArgs(device.Id, device.Connected, device.Parameters));
                }
            }
            foreach (var device in m_devices.Values.Where(d => !now.ContainsKey(d.Id)))
            {
                OnDeviceRemoved?.Invoke(this, new DeviceMonitorEventArgs(device.Id, false, device.Parameters));
            }
            m_devices = now;
        }

        private IEnumerable<ProjectOrganizerDevice> GetDevices()
        {
            var devices = new List<ProjectOrganizerDevice>();
            if (m_solution == null)
            {
                return devices;
            }
            var drives = m_solution.GetProject<IdfCamLibrary>()?.DevicesNodes;
            if (drives != null)
            {
                foreach (var node in drives)
                {
                    var info = (node as RADeviceNode)?.DeviceNodeInfo;
                    if (info?.DisplayNode != null)
                    {
                        devices.Add(new ProjectOrganizerDevice(info));
                    }
                }
            }
            var controller = m_solution.GetProject(Constants.Micro800CamProjectTypeName);
            if (controller != null)
            {
                devices.Add(new ProjectOrganizerDevice(controller));
            }
            return devices;
        }
    }
}
