namespace LORLEVEX.ParameterComponents.DeviceObjects.GroupInfo
{
    using System.Collections.Generic;

    using LORLEVEX.Model.DSI.Parameters;

    /// <summary>
    /// Description of DSI Common group
    /// </summary>
    public class DsiGroupInfo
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
        /// Gets or sets the parameters belonging to the group
        /// </summary>
        public List<IDsiParameterItem> Items { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the group is editable
        /// </summary>
        public bool IsGroupEditable { get; set; }
    }
}
