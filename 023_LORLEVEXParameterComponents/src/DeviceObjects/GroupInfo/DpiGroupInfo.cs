namespace LORLEVEX.ParameterComponents.DeviceObjects.GroupInfo
{
    using System.Collections.Generic;

    using LORLEVEX.Model.DPI.BasicParameters;

    /// <summary>
    /// Description of DPI group
    /// </summary>
    public class DpiGroupInfo
    {
        /// <summary>
        /// Gets or sets the file number
        /// </summary>
        public int FileNumber { get; set; }

        /// <summary>
        /// Gets or sets the group number
        /// </summary>
        public int GroupNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the group is virtual
        /// </summary>
        public bool IsVirtual { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether links for this group should be shown or not
        /// </summary>
        public bool ShowLinks { get; set; }

        /// <summary>
        /// Gets or sets the parameters belonging to the group
        /// </summary>
        public List<IDpiBasicParameterItem> Items { get; set; }
    }
}
