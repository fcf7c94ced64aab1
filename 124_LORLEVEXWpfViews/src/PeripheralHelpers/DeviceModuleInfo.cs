/*
 * Stores a port number with its device identity, serialized under a ModuleInfo root, and copies
 * both.
 */
using System;
using System.Xml.Serialization;
using LORLEVEX.DrivePresentationModels.Models;

namespace LORLEVEX.WpfViews.PeripheralHelpers
{
    [Serializable(), XmlRoot("ModuleInfo")]
    public class DeviceModuleInfo : IDeviceModuleInfo, ICloneable
    {
        [XmlElement("Port")]
        public int Port { get; set; }

        [XmlElement("DeviceIdentityInfo")]
        public DeviceIdentityInfo DeviceIdentityInfo { get; set; }

        public object Clone()
        {
            // Deep copy: the nested DeviceIdentityInfo is cloned as well, so edits to the copy's
            // identity do not reach this object.
            return new DeviceModuleInfo()
            {
                Port = this.Port,
                DeviceIdentityInfo = this.DeviceIdentityInfo.CloneDeviceIdentityInfo()
            };
        }
        public DeviceModuleInfo CloneDeviceModuleInfo()
        {
            return (DeviceModuleInfo)Clone();
        }

        /// <summary>
        /// Starts the port with an empty identity, so DeviceIdentityInfo can be read at once.
        /// </summary>
        public DeviceModuleInfo(int port)
        {
            Port = port;
            this.DeviceIdentityInfo = new DeviceIdentityInfo();
        }

        /// <summary>
        /// Leaves DeviceIdentityInfo null; Clone fills both properties right after calling it.
        /// </summary>
        private DeviceModuleInfo()
        {
        }
    }
}
