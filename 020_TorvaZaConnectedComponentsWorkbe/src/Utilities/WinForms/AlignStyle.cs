using System.Windows.Forms;
using System.Resources;
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities.WinForms
{
    /// <summary>
    /// Flags used with align resource string.
    /// </summary>
    [Flags]
    public enum AlignStyle
    {
        /// <summary>
        /// No alignment
        /// </summary>
        None = 0,
	    /// <summary>
	    /// Left alignment value
	    /// </summary>
	    Left = 1,
	    /// <summary>
	    /// Right alignment value
	    /// </summary>
	    Right= 2,
	    /// <summary>
	    /// Center alignment value
	    /// </summary>
	    Center = Left | Right,
	    /// <summary>
	    /// Mask value for horizontal alignment
	    /// </summary>
	    MaskHorizontal = Left | Right,

        /// <summary>
        /// Middle alignment value
        /// </summary>
        Middle = Top | Bottom,
        /// <summary>
        /// Top alignment value
        /// </summary>
        Top = 4,
        /// <summary>
        /// Bottom alignment value
        /// </summary>
        Bottom = 8,

	    /// <summary>
	    /// Mask value for vertical alignment
	    /// </summary>
	    MaskVertical = Top | Bottom,
    }
}
