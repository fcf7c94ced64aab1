/*
 * Describes a driver by code, additional slot count and quantity limit; values are set only
 * through the constructor, and the parameterless one leaves all three at zero.
 */
using System;
using System.Globalization;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    [Serializable]
    public class DriverInfo
    {
        public ushort DriverCode { get; private set; }
        public sbyte AdditionalSlots { get; private set; }
        public byte QuantityLimit { get; private set; }

        public DriverInfo()
        {
        }
        /// <summary>
        /// The argument order differs from the properties: slots, then code, then limit.
        /// </summary>
        public DriverInfo(sbyte additionalSlots, ushort driverCode, byte quantityLimit)
        {
            AdditionalSlots = additionalSlots;
            DriverCode = driverCode;
            QuantityLimit = quantityLimit;
        }

        #region Object Overrides

        public override string ToString()
        {
            // Only the driver code appears, as invariant decimal text.
            return DriverCode.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
