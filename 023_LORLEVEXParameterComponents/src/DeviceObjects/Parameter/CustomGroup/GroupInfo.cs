namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.CustomGroup
{
    /// <summary>
    /// Class that holds the group information to be displayed
    /// </summary>
    public class GroupInfo
    {
        /// <summary>
        /// Gets or sets the parameter number
        /// </summary>
        public ushort Number
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name
        {
            get;
            set;
        }
    }
}
