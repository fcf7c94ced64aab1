using System.Collections.Generic;

namespace TORLELIX.ModuleExtensionFramework
{
    /// <summary>
    /// Class ModuleTypeCommonInfo.
    /// </summary>
    public class ModuleTypeCommonInfo
    {
        private List<ModuleHelpInfo> helpInfo_;

        /// <summary>
        /// Gets or sets the help information
        /// </summary>
        /// <value>The help information.</value>
        public List<ModuleHelpInfo> HelpInfo
        {
            get
            {
                if (null == helpInfo_)
                {
                    helpInfo_ = new List<ModuleHelpInfo>();
                }

                return helpInfo_;
            }
            set
            {
                helpInfo_ = value;
            }
        }
    }
}
