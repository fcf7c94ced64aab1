/*
 * Holds identity details for the module in one slot, for a configuration view to bind to. The
 * constructor reads the module from PluginConfiguration once, and each property setter raises a
 * change notification.
 */
using TORLELIX.ModuleExtensionInterface;

namespace TORLELIX.ExtensionModules.Modules
{
    public class DigitalPluginViewModel : PluginViewModelBase
    {
        private string vendorName_;
        private string catalogID_;
        private string firmwareRevision_;

        public DigitalPluginViewModel(int slotIndex) : base(slotIndex)
        {
            InitializePlugin();
        }

        private void InitializePlugin()
        {
            // Each value is copied once at construction, so later changes to the module are not
            // picked up.
            IModule m = PluginConfiguration.GetModule(slotIndex_);
            VendorName = m.Identity.VendorName;
            CatalogID = m.Identity.CatalogNumber;
            // The minor revision is padded to three digits: MajorRev 2 with MinorRev 5 gives
            // "2.005".
            FirmwareRevision = string.Format("{0}.{1:D3}", m.Revision.MajorRev, m.Revision.MinorRev);
        }

        public string VendorName
        {
            get { return vendorName_; }
            set { vendorName_ = value; OnPropertyChanged("VendorName", false); }
        }

        public string CatalogID
        {
            get { return catalogID_; }
            set { catalogID_ = value; OnPropertyChanged("CatalogID", false); }
        }

        public string FirmwareRevision
        {
            get { return firmwareRevision_; }
            set { firmwareRevision_ = value; OnPropertyChanged("FirmwareRevision", false); }
        }
    }
}
