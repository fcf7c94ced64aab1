/*
 * Wraps peripheral data for display. The constructor copies the values of another IPeripheralData,
 * and when that source also implements IOptionalPeripheralData it copies the optional port and
 * in-device flag as well. IsMissingOnlineOptional uses these to flag an optional peripheral that
 * is online but not in the device, and MissingOnlineOptionalToolTip formats a resource string with
 * the peripheral type only in that case. Parent, Ports, ModeSelect and IsRequired are not copied
 * and start at their defaults.
 */
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Globalization;

namespace LORLEVEX.WpfViews.PeripheralHelpers
{
    public class PeripheralDisplayObject : IPeripheralData
    {
        public PeripheralDisplayObject(IPeripheralData peripherals)
        {
            this.Type = peripherals.Type;
            this.PortNumber = peripherals.PortNumber;
            this.Revision = peripherals.Revision;
            this.Vendor = peripherals.Vendor;
            this.ElectronicKeying = peripherals.ElectronicKeying;
            this.IsMultiDrive = peripherals.IsMultiDrive;
            this.DriveRating = peripherals.DriveRating;
            this.UserText = peripherals.UserText;
            this.Series = peripherals.Series;
            this.CanReplace = peripherals.CanReplace;
            // The collection reference is shared with the source, not copied.
            this.ReplaceablePeripherals = peripherals.ReplaceablePeripherals;

            // A source without the optional interface leaves OptionalPeripheral null and
            // IsInDevice false, so IsMissingOnlineOptional is false.
            var optional = peripherals as IOptionalPeripheralData;
            if (optional != null)
            {
                this.OptionalPeripheral = optional.OptionalPort;
                this.IsInDevice = optional.IsInDevice;
            }
        }

        public bool CanReplace { get; set; }
        public IDriveRating DriveRating { get; set; }
        public IElectronicKeying ElectronicKeying { get; set; }
        public bool IsMissingOnlineOptional
        {
            // The null check comes first, so && stops before OptionalPeripheral's members are
            // read; an optional, online port with IsInDevice true gives false.
            get { return OptionalPeripheral.IsNotNull() && (OptionalPeripheral.IsOptional && OptionalPeripheral.IsOnline && !IsInDevice); }
        }
        public bool IsMultiDrive { get; set; }
        public bool IsRequired { get; set; }
        public string MissingOnlineOptionalToolTip
        {
            get
            {
                return MakeTooltip();
            }
        }
        public IModeSelectOptions ModeSelect { get; set; }
        public IOptionalPort OptionalPeripheral { get; private set; }
        public string Parent { get; set; }
        public int PortNumber { get; set; }
        public IEnumerable<IPeripheralMove> Ports { get; set; }
        public IEnumerable<IPeripheralToAdd> ReplaceablePeripherals { get; set; }
        public IRevision Revision { get; set; }
        public char Series { get; set; }
        public string Type { get; set; }
        public string UserText { get; set; }
        public string Vendor { get; set; }
        public bool IsInDevice { get; private set; }

        /// <summary>
        /// Returns null whenever IsMissingOnlineOptional is false, so there is then no tooltip
        /// text.
        /// </summary>
        private string MakeTooltip()
        {
            if (IsMissingOnlineOptional)
            {
                // Type is passed as the only format argument, formatted with the current culture.
                return string.Format(CultureInfo.CurrentCulture, Properties.Resources.OptionalPeripheralTooltip, Type);
            }

            return null;
        }
    }
}
