using System;

namespace JALROTIX.CommonLibrary.Runtime
{
    /// <summary>
    /// A control on a screen as the runtime knows it: its id and its device type.
    /// </summary>
    [Serializable]
    public class Device
    {
        public int Id { get; set; }

        public string DeviceType { get; set; }
    }
}
