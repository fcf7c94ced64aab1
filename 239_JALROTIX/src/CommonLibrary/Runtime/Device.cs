using System;

namespace JALROTIX.CommonLibrary.Runtime
{
    /// <summary>
    /// A control on a screen as the runtime knows it: its id and its device type.
    /// </summary>
    [Serializable]
    public class Device
    {
        public Device()
        {
        }

        public Device(int id, string deviceType)
        {
            Id = id;
            DeviceType = deviceType;
        }

        public int Id { get; set; }

        public string DeviceType { get; set; }
    }
}
