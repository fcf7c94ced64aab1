/*
 * Holds the name and device catalog name that a node shows in a property grid. Each setter stores
 * the value and then raises PropertyChanged with that property's name, so bound views can refresh.
 */
namespace TORLELIX.Vsx
{
    using global::System;
    using global::System.ComponentModel;

    public class GSRNodeProperties
    {
        private const string AttributeCatagoryGeneral = "General";
        private string name;
        private string catalogName;
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info)
        {

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Name is hidden from the property grid and marked read-only there, so it changes only
        /// through code.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        [Category(AttributeCatagoryGeneral)]
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        [DisplayName("Device Catalog")]
        [ReadOnly(true)]
        [Category(AttributeCatagoryGeneral)]
        public string CatalogName
        {
            get { return this.catalogName; }
            set
            {
                this.catalogName = value;
                NotifyPropertyChanged("CatalogName");
            }
        }


        /// <summary>
        /// Both fields start as empty strings, so the getters return empty rather than null until
        /// they are set.
        /// </summary>
        public GSRNodeProperties()
        {
            name = string.Empty;
            catalogName = string.Empty;
        }
    }
}
