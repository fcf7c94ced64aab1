/*
 * A parameter the user picked, addressed by device, port, file and group. It has its own Guid and
 * a device identifier.
 */
using System;

namespace Trending.Dto
{
    public class SelectedParameter
    {
        public string Name { get; set; }
        public string FullName { get; set; }
        public ushort Id { get; set; }
        public Guid Guid { get; set; }
        public string Device { get; set; }
        public byte Port { get; set; }
        public string File { get; set; }
        public string Group { get; set; }
        public Guid DeviceIdentifier { get; set; }
        /// <summary>
        /// Nullable, unlike Id. The nullability lets a selection carry no bit.
        /// </summary>
        public ushort? Bit { get; set; }
        public bool IsVirtual { get; set; }
    }
}
