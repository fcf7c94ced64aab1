/*
 * Holds a device's name and description, serialized as Name and Description XML elements, and can
 * copy itself.
 */
using System;
using System.Xml.Serialization;
using LORLEVEX.DrivePresentationModels.Models;

namespace LORLEVEX.WpfViews.PeripheralHelpers
{
    [Serializable]
    public class DeviceIdentityInfo : IDeviceInfo, ICloneable
    {
        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Builds a new object holding the same two strings; CloneDeviceIdentityInfo only casts
        /// this result to the concrete type.
        /// </summary>
        public object Clone()
        {
            return new DeviceIdentityInfo()
            {
                Name = this.Name,
                Description = this.Description,
             
            };
        }

        public DeviceIdentityInfo CloneDeviceIdentityInfo()
        {
            return (DeviceIdentityInfo)Clone();
        }
    }
}
