// Stand-in for the drivers and devices that a running RSLinx Classic communication server holds
// (its RSWho topology). Not the server: a caller registers the drivers and devices here, and the
// DTL calls in RSLinxServer resolve paths against them. A device answers for its CIP identity
// object only. The bus class ids are the stand-in's own values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSLinx
{
    /// <summary>A device on a driver's network, with the identity it reports over CIP.</summary>
    public sealed partial class RSLinxDevice
    {
        public string Name = "";
        public ushort VendorId;
        public ushort DeviceType;
        public ushort ProductCode;
        public byte MajorRevision = 1;
        public byte MinorRevision = 1;
        public uint SerialNumber;
    }

    /// <summary>A configured driver: its name, its handle and the devices at their addresses.</summary>
    public sealed class RSLinxDriver
    {
        private readonly Dictionary<string, RSLinxDevice> m_devices = new Dictionary<string, RSLinxDevice>(StringComparer.OrdinalIgnoreCase);

        internal RSLinxDriver(string name, uint handle, Guid busClassId)
        {
            Name = name;
            Handle = handle;
            BusClassId = busClassId;
        }

        public string Name { get; }
        public uint Handle { get; }
        public Guid BusClassId { get; }

        /// <summary>The devices by address, e.g. "10.0.0.5" or "10.0.0.5\Backplane\0".</summary>
        public IReadOnlyDictionary<string, RSLinxDevice> Devices => m_devices;

        public RSLinxDevice AddDevice(string address, RSLinxDevice device)
        {
            lock (RSLinxServer.SyncRoot) m_devices[address.Trim('\\')] = device;
            return device;
        }

        /// <summary>Takes the device off the network: its open connections close.</summary>
        public void RemoveDevice(string address)
        {
            RSLinxDevice device = Find(address);
            if (device == null) return;
            lock (RSLinxServer.SyncRoot) m_devices.Remove(address.Trim('\\'));
            RSLinxServer.CloseConnections(device);
        }

        internal RSLinxDevice Find(string address)
        {
            RSLinxDevice device;
            return m_devices.TryGetValue(address.Trim('\\'), out device) ? device : null;
        }
    }

    public static partial class RSLinxServer
    {
        // Bus class ids of the networks a driver serves, and the type of the workstation entry.
        public static readonly Guid DeviceNetBus = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b0001");
        public static readonly Guid ControlNetBus = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b0002");
        public static readonly Guid EtherNetIPBus = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b0003");
        public static readonly Guid VirtualChassisBus = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b0004");
        public static readonly Guid Micro800Bus3Slot = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b0005");
        public static readonly Guid Micro800Bus4Slot = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b0006");
        public static readonly Guid Micro800Bus6Slot = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b0007");
        public static readonly Guid Df1Bus = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b0008");
        public static readonly Guid Dh485Bus = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b0009");
        public static readonly Guid DhPlusBus = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b000a");
        public static readonly Guid DriveLogixBus = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b000b");
        public static readonly Guid Dsi1769Sm2Bus = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b000c");
        public static readonly Guid Dpi1769Sm1Bus = new Guid("5f1c0001-7a3e-4b8e-9d61-2c0a0e5b000d");
        public static readonly Guid WorkstationType = new Guid("5f1c0002-7a3e-4b8e-9d61-2c0a0e5b0001");

        internal static readonly object SyncRoot = new object();
        private static readonly List<RSLinxDriver> s_drivers = new List<RSLinxDriver>();

        /// <summary>The driver/device tree, in the order the drivers were configured.</summary>
        public static IReadOnlyList<RSLinxDriver> Drivers
        {
            get { lock (SyncRoot) return s_drivers.ToList(); }
        }

        /// <summary>Configures a driver; its handle is the next free one (0 to 255).</summary>
        public static RSLinxDriver AddDriver(string name, Guid busClassId)
        {
            lock (SyncRoot)
            {
                if (s_drivers.Count > 255) throw new InvalidOperationException("no free driver handle");
                var driver = new RSLinxDriver(name, (uint)s_drivers.Count, busClassId);
                s_drivers.Add(driver);
                return driver;
            }
        }

        /// <summary>Drops every driver, device and open connection: a server with nothing configured.</summary>
        public static void Reset()
        {
            lock (SyncRoot)
            {
                s_drivers.Clear();
                s_connections.Clear();
            }
        }

        internal static RSLinxDriver FindDriver(string name)
        {
            lock (SyncRoot) return s_drivers.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal static RSLinxDriver FindDriver(uint handle)
        {
            lock (SyncRoot) return s_drivers.FirstOrDefault(d => d.Handle == handle);
        }
    }
}
