namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// Class that represents the data for the Treeview
    /// </summary>
    public class TreeViewModel
    {
        /// <summary>
        /// Enumeration for the keys of the treeviewmodels
        /// </summary>
        public enum Items
        {
            /// <summary>
            /// The declared order also matches the order in which PopulateTreeView adds the nodes.
            /// FTP and Email appear in the tree only for platforms that are not X3 series.
            /// </summary>
            Communication,
            UserAccount,
            Languages,
            Advanced,
            FTP,
            Email
        }

        /// <summary>
        /// Gets or sets the display name of the TreeViewModel.
        /// </summary>
        /// <value>The name of the display.</value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the key of the TreeViewModel.
        /// </summary>
        /// <value>The key.</value>
        public TreeViewModel.Items Key { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected { get; set; }
    }
}
