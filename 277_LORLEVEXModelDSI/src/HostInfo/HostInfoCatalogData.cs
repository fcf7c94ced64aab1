/*
 * Container for the host-info catalog entry: single-PF520 and ordered-ports flags, a primary port,
 * per-port peripheral entries and the app display data. Scalar setters fail once frozen. OnFrozen
 * freezes every child and swaps the peripheral map for a read-only view, so the whole tree becomes
 * fixed at once. CloneUnfrozen deep-copies the tree, so edits to the copy never reach a frozen
 * original.
 */
using System.Collections.Generic;

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.HostInfo {
    /// <remarks>
    /// IsPf520_Single is only (ever) true for the Powerflex 520-SERIES - so that after identifing the 520, we can check this specific flag.
    /// </remarks>
    public class HostInfoCatalogData : FreezableBase
    {
        private bool m_isPf520_Single = false;
        private byte m_primaryPort = 0;
        private bool m_isOrderedPorts = false;


        public HostInfoCatalogData()
        {
            // A SortedList keeps peripherals ordered by port byte. Adding a second entry for the
            // same port throws.
            this.PeripheralInfo = new SortedList<byte, PeripheralCatalogItemData>();
            this.AppCatalogData = new AppCatalogData();
        }

        public bool IsPf520_Single
        {
            get { return m_isPf520_Single; }
            set { FailIfImmutable(); m_isPf520_Single = value; }
        }

        public byte PrimaryPort 
        {
            get { return m_primaryPort; }
            set { FailIfImmutable(); m_primaryPort = value; }
        }

        public bool IsOrderedPorts 
        {
            get { return m_isOrderedPorts; }
            set { FailIfImmutable(); m_isOrderedPorts = value; }
        }

        /// <summary>
        /// Private setter so OnFrozen can replace the map with its read-only wrapper.
        /// </summary>
        public IDictionary<byte, PeripheralCatalogItemData> PeripheralInfo { get; private set; }

        public AppCatalogData AppCatalogData { get; private set; }


        /// <summary>
        /// Creates an unfrozen copy of the current container and all it's members.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            HostInfoCatalogData catalogData = new HostInfoCatalogData();
            // Replaces the empty AppCatalogData made by the constructor with an unfrozen copy of
            // this one.
            catalogData.AppCatalogData = (AppCatalogData)this.AppCatalogData.CloneUnfrozen();

            catalogData.IsOrderedPorts = this.IsOrderedPorts;
            catalogData.IsPf520_Single = this.IsPf520_Single;
            catalogData.PrimaryPort = this.PrimaryPort;

            foreach (KeyValuePair<byte, PeripheralCatalogItemData> item in this.PeripheralInfo)
            {
                // Each peripheral is cloned unfrozen. The keys come from a dictionary, so Add
                // never sees a duplicate.
                catalogData.PeripheralInfo.Add(item.Key,(PeripheralCatalogItemData)item.Value.CloneUnfrozen());
            }

            return catalogData;
        }

        /// <summary>
        /// Children are frozen and the map is wrapped before base.OnFrozen runs, so nothing in the
        /// tree stays changeable after freezing.
        /// </summary>
        protected override void OnFrozen()
        {
            AppCatalogData.Freeze();
            PeripheralInfo.Values.ForEach(x => x.Freeze());
            PeripheralInfo = PeripheralInfo.AsReadOnly();
            base.OnFrozen();
        }
    }
}
