using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DSI._520UsbApp
{
    /// <summary>
    /// Class to house the custom group elements
    /// </summary>
    public class UsbAppFileCustomGroup
    {
        /// <summary>
        /// The name of the custom group
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// The custom group elements saved from the drive
        /// </summary>
        public List<ushort> Elements
        {
            get;
            private set;
        }

        /// <summary>
        /// Starts with an empty name and an empty element list, so the reader can add elements
        /// without null checks.
        /// </summary>
        public UsbAppFileCustomGroup() : base()
        {
            Name = string.Empty;
            Elements = new List<ushort>();
        }
    }
}
