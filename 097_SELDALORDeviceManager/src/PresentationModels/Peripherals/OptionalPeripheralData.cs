namespace SELDALOR.DeviceManager.PresentationModels.Peripherals
{
    using System.Collections.Generic;
    using LORLEVEX.DrivePresentationModels.Models;
    using LORLEVEX.PresentationModels.Models;
    using LORLEVEX.Utilities.WPF;

    /// <summary>
    /// Peripheral data that also carries its optional port and whether it is present in the device.
    /// Only Parent raises change notification.
    /// </summary>
    public class OptionalPeripheralData : NotifyPropertyChanged, IOptionalPeripheralData
    {
        private string m_parent;
        /// <summary>
        /// Gets or sets if this device can be replaced with a compatible device.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can replace; otherwise, <c>false</c>.
        /// </value>
        public bool CanReplace { get; set; }

        /// <summary>
        /// Gets or sets the drive rating data.
        /// </summary>
        /// <value>
        /// The drive rating data.
        /// </value>
        public IDriveRating DriveRating { get; set; }

        /// <summary>
        /// Gets the electronic keying.
        /// </summary>
        /// <value>
        /// The electronic keying.
        /// </value>
        public IElectronicKeying ElectronicKeying { get { return null; } }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is multi drive.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is multi drive; otherwise, <c>false</c>.
        /// </value>
        public bool IsMultiDrive { get; set; }

        /// <summary>
        /// Gets or sets the mode select.
        /// </summary>
        /// <value>
        /// The mode select.
        /// </value>
        public IModeSelectOptions ModeSelect { get; set; }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public string Parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
                RaisePropertyChanged("Parent");
            }
        }

        /// <summary>
        /// Gets the port number.
        /// </summary>
        /// <value>
        /// The port number starting at 1.
        /// </value>
        public int PortNumber { get; set; }

        /// <summary>
        /// Gets the move instructions to move from the current port to the given port.
        /// </summary>
        /// <value>
        /// The ports.
        /// </value>
        public IEnumerable<IPeripheralMove> Ports { get; set; }

        /// <summary>
        /// Gets the replaceable peripherals.
        /// </summary>
        /// <value>
        /// The replaceable peripherals.
        /// </value>
        public IEnumerable<IPeripheralToAdd> ReplaceablePeripherals { get; set; }

        /// <summary>
        /// Gets the revision.
        /// </summary>
        /// <value>
        /// The revision.
        /// </value>
        public IRevision Revision { get; set; }

        /// <summary>
        /// Gets the series.
        /// </summary>
        /// <value>
        /// The series.
        /// </value>
        public char Series { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public string Type { get; set; }

        /// <summary>
        /// Gets the device's user text.
        /// </summary>
        /// <value>
        /// The user text.
        /// </value>
        public string UserText { get; set; }

        /// <summary>
        /// Gets the vendor.
        /// </summary>
        /// <value>
        /// The vendor.
        /// </value>
        public string Vendor { get; set; }

        /// <summary>
        /// Holds any object the caller attaches. This class never reads it.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Gets or sets the optional port.
        /// </summary>
        /// <value>
        /// The optional port.
        /// </value>
        public IOptionalPort OptionalPort { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in device.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is in device; otherwise, <c>false</c>.
        /// </value>
        public bool IsInDevice { get; internal set; }
        
    }
}
