/*
 * Pairs an allocation type with a device code, both freely settable, and gives them value
 * equality, comma-joined text and a hash.
 */
using System;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class PortAllocationRead
    {
        #region Read/Write Properties

        public AllocationTypeFlags AllocationType { get; set; }
        public DeviceCode DeviceCode { get; set; }

        #endregion
        #region Object Overrides

        public override string ToString()
        {
            return AllocationType + "," + DeviceCode;
        }
        public override bool Equals(object obj)
        {
            PortAllocationRead item = obj as PortAllocationRead;
            if (item == null)
            {
                return false;
            }
            if (AllocationType != item.AllocationType || DeviceCode != item.DeviceCode)
            {
                return false;
            }
            return true;
        }
        public override int GetHashCode()
        {
            // Each part is cut to a byte: the allocation type fills the low byte and the device
            // code the next one, so 3 and 5 give 3 + 1280 = 1283.
            return (byte)AllocationType + ((byte)DeviceCode << 8);
        }

        #endregion
        public PortAllocationRead()
        {
        }
    }
}
