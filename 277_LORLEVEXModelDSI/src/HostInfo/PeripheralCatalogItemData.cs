using System.Collections.Generic;

using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.HostInfo
{
    /// <summary>
    /// Container class for information regarding a PowerFlex Peripheral - e.g. a 2106/SerialComm.
    /// This object contains a set of driver codes supported by the peripheral device.
    /// </summary>
    public class PeripheralCatalogItemData : FreezableBase
    {
        /// <summary>
        /// Both fields default to zero until the catalog parser sets them.
        /// </summary>
        private byte m_port = 0;
        private uint m_loadRatio = 0;

        /// <summary>
        /// Constructs a new empty PeripheralCatalogItemData.
        /// The DriverCodes property must be populated before the catalog entry is usable.
        /// </summary>
        public PeripheralCatalogItemData()
        {
            // The set starts empty; a caller must fill it before Freeze, because freezing swaps it
            // for a read-only view.
            this.DriverCodes = new HashSet<DsiDriverCode>();
        }

        /// <summary>
        /// The port addres on which the associated Peripheral can be detected.
        /// </summary>
        public byte Port 
        {
            get { return m_port; }
            set { FailIfImmutable(); m_port = value; }
        }

        /// <summary>
        /// Taken unchanged from the catalog LoadRatio attribute; nothing in this class checks its
        /// range.
        /// </summary>
        public uint LoadRatio 
        {
            get { return m_loadRatio; }
            set { FailIfImmutable(); m_loadRatio = value; }
        }

        /// <summary>
        /// The Set of all driver codes that the associated Peripheral device supports.
        /// </summary>
        public ISet<DsiDriverCode> DriverCodes { get; private set; }

        /// <summary>
        /// Freezes the DriverCodes objects.
        /// </summary>
        protected override void OnFrozen()
        {
            // Replacing the set with a read-only wrapper blocks later Add calls even though the
            // DriverCodes setter is private.
            DriverCodes = DriverCodes.AsReadOnly();
            base.OnFrozen();
        }

        /// <summary>
        /// Creates a new instance with the same values that is mutable.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            PeripheralCatalogItemData item = new PeripheralCatalogItemData();
            item.Port = this.Port;
            item.LoadRatio = this.LoadRatio;
            // This copies into the fresh mutable set created by the constructor, so the clone
            // stays editable when this instance is frozen.
            item.DriverCodes.AddRange(this.DriverCodes);

            return item;
        }
    }
}
