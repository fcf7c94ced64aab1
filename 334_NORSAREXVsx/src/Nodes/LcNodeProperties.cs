/*
 * Holds the name and catalog name shown in the property grid for a selected node, and raises
 * PropertyChanged on every assignment, even when the value is unchanged. LcNode reads it from the
 * selection tag and writes Name after a rename.
 */
using System.ComponentModel;
using NORSAREX.Device.Interfaces;
using NORSAREX.Base;
using NORSAREX.DeviceServiceProxy;

namespace NORSAREX.Vsx.Nodes
{
    public class LcNodeProperties
    {
        private string name_ = string.Empty;
        private string catalogName_ = string.Empty;

        private const string AttributeCatagoryGeneral = "General";

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Hidden from the grid and read-only there; the value is pushed in by the node's rename.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        [Category(AttributeCatagoryGeneral)]
        public string Name
        {
            get { return name_; }
            set { name_ = value; NotifyPropertyChanged("Name"); }
        }

        [Category(AttributeCatagoryGeneral)]
        [DisplayName("Device Catalog")]
        [ReadOnly(true)]
        public string CatalogName
        {
            get { return catalogName_; }
            set { catalogName_ = value; NotifyPropertyChanged("CatalogName"); }
        }

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }
}
