using System.Windows.Media;

namespace ZalveLia.Workbench.Controls.BlockLibrary {
    /// <summary>
    /// Represents the design-time representation of a block
    /// </summary>
    public interface IBlockVisual {
        /// <summary>
        /// Function block name
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Function block category name
        /// </summary>
        string CategoryName { get; }
        /// <summary>
        /// Function block scope level
        /// </summary>
        string ScopeLevel { get; }
        /// <summary>
        /// Function block tooltip
        /// </summary>
        string ToolTipText { get; }
        /// <summary>
        /// Function block get image source
        /// </summary>
        ImageSource Image { get; }
        /// <summary>
        ///  Function block image width
        /// </summary>
        int ImageWidth { get; }
        /// <summary>
        /// Function block image height
        /// </summary>
        int ImageHeight { get; }
    }
}
