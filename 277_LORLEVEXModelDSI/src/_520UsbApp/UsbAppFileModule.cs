/*
 * Holds what Pf5Reader parsed for one module, drive or peripheral: its ID, parameter values and
 * custom groups. The collections are created empty in the constructor and have private setters, so
 * the reader fills them in place. A port with no Parameters or CustomGroups element leaves them
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DSI._520UsbApp
{
    /// <summary>
    /// Class that handles importing the data from a file for the drive or the peripheral
    /// </summary>
    public class UsbAppFileModule
    {
        public DsiId ID
        {
            get;
            set;
        }

        /// <summary>
        /// Keyed by parameter instance. A repeated instance in the file keeps the last value.
        /// </summary>
        public SortedList<UInt16, UInt16> ParameterData
        {
            get;
            private set;
        }

        public SortedList<Byte, UsbAppFileCustomGroup> CustomGroups
        {
            get;
            private set;
        }

        public List<Byte> DeviceLogixBlob
        {
            get;
            private set;
        }

        public List<List<Byte>> DeviceLogixMessages
        {
            get;
            private set;
        }

        public UsbAppFileModule() : base()
        {
            ParameterData = new SortedList<UInt16, UInt16>();
            CustomGroups = new SortedList<byte, UsbAppFileCustomGroup>();
            DeviceLogixBlob = new List<Byte>();
            DeviceLogixMessages = new List<List<Byte>>();
        }
    }
}
