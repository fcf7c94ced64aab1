namespace TORLELIX.Utility
{
    /// <summary>
    /// The ToolTip Content for showing in creation wizard.
    /// It can be use as:
    /// 1. an error content while validation.
    /// 2. Help content while the mouse on those control. 
    /// </summary>
    public class ToolTipInfo
    {
        /// <summary>
        /// The title caption of the ToolTip.
        /// </summary>
        /// <value>The tool tip header.</value>
        public string ToolTipHeader { set; get; }

        /// <summary>
        /// The content of the ToolTip
        /// </summary>
        /// <value>The tool tip content.</value>
        public string ToolTipContent { set; get; }
    }
}
