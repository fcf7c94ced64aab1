using System.Collections.Generic;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.CustomGroup
{
    /// <summary>
    /// Class that holds the filter information to be displayed
    /// </summary>
    public class FileGroupInfo
    {
        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the child info
        /// </summary>
        public IEnumerable<FileGroupInfo> ChildInfo
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the Parameters
        /// </summary>
        public IEnumerable<GroupInfo> Parameters
        {
            get;
            internal set;
        }
    }
}
