// Stand-in for the Syncfusion Windows Forms grouping grid: styles, brushes, ranges and small value types
// that the LCD display grid (184) and its grid core (408) use. Written from those callers only.
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
    /// <summary>Colour schemes of the grid; the stand-in paints every one the same plain way.</summary>
    public enum GridVisualStyles { SystemTheme, Office2007Blue, Office2007Silver, Office2007Black }
}

namespace Syncfusion.Collections
{
    /// <summary>What changed in a descriptor collection.</summary>
    public enum ListPropertyChangedType { Add, Remove, Move, Refresh }

    /// <summary>Raised by the descriptor collections after an item was added, removed or moved.</summary>
    public class ListPropertyChangedEventArgs : EventArgs
    {
        public ListPropertyChangedEventArgs(ListPropertyChangedType action, int index, object item)
        {
            Action = action;
            Index = index;
            Item = item;
        }

        public ListPropertyChangedType Action { get; private set; }
        public int Index { get; private set; }
        public object Item { get; private set; }
    }
}

namespace Syncfusion.Drawing
{
    /// <summary>A solid fill.</summary>
    public class BrushInfo
    {
        public BrushInfo(Color color) { BackColor = color; }
        public Color BackColor { get; private set; }
    }

    /// <summary>
    /// Paints small icons. The prefix and assembly name where icon resources are found; a bitmap given directly
    /// is painted centred in the rectangle, with the transparent colour left out.
    /// </summary>
    public class IconPaint
    {
        private readonly string _prefix;
        private readonly Assembly _assembly;

        public IconPaint(string prefix, Assembly assembly)
        {
            _prefix = prefix;
            _assembly = assembly;
        }

        public void PaintIcon(Graphics g, Rectangle bounds, Point offset, Bitmap icon, Color transparentColor)
        {
            if (icon == null) return;
            using (var copy = new Bitmap(icon))
            {
                copy.MakeTransparent(transparentColor);
                int x = bounds.X + offset.X + Math.Max(0, (bounds.Width - copy.Width) / 2);
                int y = bounds.Y + offset.Y + Math.Max(0, (bounds.Height - copy.Height) / 2);
                g.DrawImage(copy, x, y, Math.Min(copy.Width, bounds.Width), Math.Min(copy.Height, bounds.Height));
            }
        }
    }
}

namespace Syncfusion.Windows.Forms.Grid
{
    using Syncfusion.Drawing;

    public enum GridShowButtons { Hide, Show, ShowCurrentRow, ShowCurrentCell }
    public enum GridDropDownStyle { Exclusive, Editable, Resizable }
    public enum GridHorizontalAlignment { Left, Center, Right }
    public enum GridBorderStyle { None, Solid }
    public enum GridResizeCellsBehavior { None, ResizeSingle, ResizeAll }
    public enum GridDelayUpdateBehavior { Disabled, Enabled }

    public class GridBorder
    {
        public GridBorder(GridBorderStyle style, Color color)
        {
            Style = style;
            Color = color;
        }

        public GridBorderStyle Style { get; private set; }
        public Color Color { get; private set; }
    }

    public class GridBordersInfo
    {
        public GridBorder All { get; set; }
    }

    public class GridFontInfo
    {
        public bool Bold { get; set; }
    }

    public class GridCheckBoxOptions
    {
        public bool FlatLook { get; set; }
    }

    /// <summary>A block of rows (columns unused): Top and Bottom are row indexes of the table view.</summary>
    public class GridRangeInfo
    {
        private GridRangeInfo(int top, int bottom)
        {
            Top = top;
            Bottom = bottom;
        }

        public int Top { get; private set; }
        public int Bottom { get; private set; }

        public static GridRangeInfo Rows(int top, int bottom)
        {
            return new GridRangeInfo(top, bottom);
        }
    }

    /// <summary>Base of the cell kinds.</summary>
    public class GridCellModelBase
    {
    }

    public class GridComboBoxCellModel : GridCellModelBase
    {
        /// <summary>When true, a double click steps to the next entry of the list.</summary>
        public bool AllowDoubleClickChangeSelectedIndex { get; set; }
    }

    /// <summary>The editing control of the current cell (a combo box for combo cells), or none.</summary>
    public class GridCellRendererBase
    {
        public Control Control { get; internal set; }
    }

    /// <summary>
    /// The current cell of a table view: its row and column, and whether its editor is open.
    /// </summary>
    public class GridCurrentCell
    {
        private readonly GridCellRendererBase _renderer = new GridCellRendererBase();
        internal Action CancelEditAction;

        public int RowIndex { get; internal set; }
        public int ColIndex { get; internal set; }
        public bool IsEditing { get; internal set; }
        public GridCellRendererBase Renderer { get { return _renderer; } }

        /// <summary>Closes the editor without writing its value.</summary>
        public void CancelEdit()
        {
            if (CancelEditAction != null) CancelEditAction();
            IsEditing = false;
        }
    }
}
