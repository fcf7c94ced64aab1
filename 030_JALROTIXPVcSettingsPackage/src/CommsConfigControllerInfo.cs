using System;
using System.Windows.Forms;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// Plain data holder; all three properties default to null, and the shown code does not check
    /// their values or keep them consistent with each other.
    /// </summary>
    public class CommsConfigControllerInfo
    {
      #region Public Properties

        /// <summary>
        /// PVc Controller Name
        /// </summary>
        public string ControllerName { set; get; }

        /// <summary>
        /// PVc Controller Type
        /// </summary>
        public string ControllerType { set; get; }

        /// <summary>
        /// PVc Controller Address
        /// </summary>
        public string ControllerAddress { set; get; }

        #endregion 
    }
}
