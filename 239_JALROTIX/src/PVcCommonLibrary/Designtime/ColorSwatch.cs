/*
 * Draws a grid of fixed-size color squares, sixteen to a row, taken from one of three shared
 * static palettes, and lets the user pick one by mouse or keyboard. The constructor chooses the
 * palette, Paint lays out the grid, and the mouse handlers, hit test and key handler all repeat
 * the same layout arithmetic to map points or indexes to squares, redrawing the gray selection
 * frame directly outside Paint. SelectionIndex is the only selection state: clicks, double-clicks
 * and arrow keys update it, and callers read or set it through GetSelectedColor and
 * SetSelectedColor. The recent palette is shared by every instance: the static constructor loads
 * it as JSON from the Visual Studio user-settings registry, and AddRecentColor moves or inserts a
 * color at its front and writes the whole array back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Newtonsoft.Json;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
    /// <summary>
    /// Owner-drawn control whose painting, hit testing, tooltip placement and frame placement all
    /// use the geometry fields below, so changing one of them moves all of these together.
    /// </summary>
    public class ColorSwatch : Control
    {
        /// <summary>
        /// Index into the active palette of the framed color; the key handler keeps it in
        /// 0..Length-1 by wrapping, and GetSelectedColor indexes the palette with it directly.
        /// </summary>
        public int SelectionIndex { get; set; }
        /// <summary>
        /// Raised after a mouse click lands on a swatch and SelectionIndex has been updated; clicks
        /// between swatches raise nothing.
        /// </summary>
        public event EventHandler SwatchClicked;
        /// <summary>
        /// Raised by a double-click on a swatch and also by the Return key, so a handler sees both
        /// as confirming the current selection.
        /// </summary>
        public event EventHandler SwatchDoubleClicked;

        /// <summary>
        /// 256 colors laid out as 16 rows of 16, shared by every instance built with option 0.
        /// </summary>
        private static readonly Color[] m_FullEntries;
        /// <summary>
        /// 16 colors forming a single row, used for option 1.
        /// </summary>
        private static readonly Color[] m_ShortEntries;
        /// <summary>
        /// Columns per row; the row count and every index-to-position calculation divide or
        /// multiply by this.
        /// </summary>
        private readonly int m_entriesInRow = 16;
        /// <summary>
        /// Active palette for this instance. It is the shared static array itself, not a copy, so
        /// colors AddRecentColor writes into the recent list show up in existing recent swatches on
        /// their next repaint.
        /// </summary>
        private readonly Color[] m_Entries;
        /// <summary>
        /// Per-instance sequence number, used only to tell instances apart in trace output.
        /// </summary>
        private readonly int m_intId;
        /// <summary>
        /// Offset of the first swatch from the left edge; with the 15-pixel swatch and 3-pixel gap
        /// each column steps 18 pixels, so column j starts at x = 2 + 18*j.
        /// </summary>
        private readonly int m_marginX = 2;
        private readonly int m_marginY = 2;
        /// <summary>
        /// Space between swatches. The selection frame is drawn 2 pixels outside its swatch, inside
        /// this gap, so a gap narrower than that lets the frame paint over the neighbouring swatch.
        /// </summary>
        private readonly int m_gapX = 3;
        private readonly int m_gapY = 3;
        /// <summary>
        /// Whole rows only: computed by integer division, so palette entries past the last full row
        /// of 16 are never painted or hit-tested.
        /// </summary>
        private readonly int m_rows;
        /// <summary>
        /// Swatch width and height in pixels; RectFromIndex adds 3 to these for the frame.
        /// </summary>
        private readonly int m_swatchDX = 15;
        private readonly int m_swatchDY = 15;
        /// <summary>
        /// Row and column of the swatch last under the pointer, -1 until the first one is hovered;
        /// MouseMove uses them to change the tooltip only when the cell changes, and MouseHover to
        /// place it.
        /// </summary>
        private int m_lastCol = -1;
        private int m_lastRow = -1;
        /// <summary>
        /// Recent colors, most recent first, shared by all instances and persisted to the registry.
        /// </summary>
        private static readonly Color[] m_RecentEntries;
        /// <summary>
        /// Length of the recent list: two rows of 16.
        /// </summary>
        private const int recentCount = 32;
        /// <summary>
        /// Next value handed out to m_intId.
        /// </summary>
        private static int ID;
        /// <summary>
        /// Registry value name read by the static constructor and written by AddRecentColor.
        /// </summary>
        private const string RecentColorsRegistryKey = "RecentColors";

        /// <summary>
        /// Runs once before the first ColorSwatch is created, so every palette, including the
        /// persisted recent list, exists before any instance constructor picks one.
        /// </summary>
        static ColorSwatch()
        {
            #region Defintions


            // Row-major: entry 16*r + c is drawn in row r, column c.
            m_FullEntries = new[]
                                {
                                    Color.FromArgb(0, 0, 0),
                                    Color.FromArgb(0, 0, 80),
                                    Color.FromArgb(0, 72, 0),
                                    Color.FromArgb(0, 72, 80),
                                    Color.FromArgb(0, 144, 0),
                                    Color.FromArgb(0, 144, 80),
                                    Color.FromArgb(0, 216, 0),
                                    Color.FromArgb(0, 216, 80),
                                    Color.FromArgb(0, 0, 168),
                                    Color.FromArgb(0, 0, 248),
                                    Color.FromArgb(0, 72, 168),
                                    Color.FromArgb(0, 72, 248),
                                    Color.FromArgb(0, 144, 168),
                                    Color.FromArgb(0, 144, 248),
                                    Color.FromArgb(0, 216, 168),
                                    Color.FromArgb(0, 216, 248),

                                    Color.FromArgb(0, 32, 0),
                                    Color.FromArgb(0, 32, 80),
                                    Color.FromArgb(0, 104, 0),
                                    Color.FromArgb(0, 104, 80),
                                    Color.FromArgb(0, 176, 0),
                                    Color.FromArgb(0, 176, 80),
                                    Color.FromArgb(0, 248, 0),
                                    Color.FromArgb(0, 248, 80),
                                    Color.FromArgb(0, 32, 168),
                                    Color.FromArgb(0, 32, 248),
                                    Color.FromArgb(0, 104, 168),
                                    Color.FromArgb(0, 104, 248),
                                    Color.FromArgb(0, 176, 168),
                                    Color.FromArgb(0, 176, 248),
                                    Color.FromArgb(0, 248, 168),
                                    Color.FromArgb(0, 248, 248),

                                    Color.FromArgb(32, 0, 0),
                                    Color.FromArgb(32, 0, 80),
                                    Color.FromArgb(32, 72, 0),
                                    Color.FromArgb(32, 72, 80),
                                    Color.FromArgb(32, 144, 0),
                                    Color.FromArgb(32, 144, 80),
                                    Color.FromArgb(32, 216, 0),
                                    Color.FromArgb(32, 216, 80),
                                    Color.FromArgb(32, 0, 168),
                                    Color.FromArgb(32, 0, 248),
                                    Color.FromArgb(32, 72, 168),
                                    Color.FromArgb(32, 72, 248),
                                    Color.FromArgb(32, 144, 168),
                                    Color.FromArgb(32, 144, 248),
                                    Color.FromArgb(32, 216, 168),
                                    Color.FromArgb(32, 216, 248),

                                    Color.FromArgb(32, 32, 0),
                                    Color.FromArgb(32, 32, 80),
                                    Color.FromArgb(32, 104, 0),
                                    Color.FromArgb(32, 104, 80),
                                    Color.FromArgb(32, 176, 0),
                                    Color.FromArgb(32, 176, 80),
                                    Color.FromArgb(32, 248, 0),
                                    Color.FromArgb(32, 248, 80),
                                    Color.FromArgb(32, 32, 168),
                                    Color.FromArgb(32, 32, 248),
                                    Color.FromArgb(32, 104, 168),
                                    Color.FromArgb(32, 104, 248),
                                    Color.FromArgb(32, 176, 168),
                                    Color.FromArgb(32, 176, 248),
                                    Color.FromArgb(32, 248, 168),
                                    Color.FromArgb(32, 248, 248),

                                    Color.FromArgb(72, 0, 0),
                                    Color.FromArgb(72, 0, 80),
                                    Color.FromArgb(72, 72, 0),
                                    Color.FromArgb(72, 72, 80),
                                    Color.FromArgb(72, 144, 0),
                                    Color.FromArgb(72, 144, 80),
                                    Color.FromArgb(72, 216, 0),
                                    Color.FromArgb(72, 216, 80),
                                    Color.FromArgb(72, 0, 168),
                                    Color.FromArgb(72, 0, 248),
                                    Color.FromArgb(72, 72, 168),
                                    Color.FromArgb(72, 72, 248),
                                    Color.FromArgb(72, 144, 168),
                                    Color.FromArgb(72, 144, 248),
                                    Color.FromArgb(72, 216, 168),
                                    Color.FromArgb(72, 216, 248),

                                    Color.FromArgb(72, 32, 0),
                                    Color.FromArgb(72, 32, 80),
                                    Color.FromArgb(72, 104, 0),
                                    Color.FromArgb(72, 104, 80),
                                    Color.FromArgb(72, 176, 0),
                                    Color.FromArgb(72, 176, 80),
                                    Color.FromArgb(72, 248, 0),
                                    Color.FromArgb(72, 248, 80),
                                    Color.FromArgb(72, 32, 168),
                                    Color.FromArgb(72, 32, 248),
                                    Color.FromArgb(72, 104, 168),
                                    Color.FromArgb(72, 104, 248),
                                    Color.FromArgb(72, 176, 168),
                                    Color.FromArgb(72, 176, 248),
                                    Color.FromArgb(72, 248, 168),
                                    Color.FromArgb(72, 248, 248),

                                    Color.FromArgb(104, 0, 0),
                                    Color.FromArgb(104, 0, 80),
                                    Color.FromArgb(104, 72, 0),
                                    Color.FromArgb(104, 72, 80),
                                    Color.FromArgb(104, 144, 0),
                                    Color.FromArgb(104, 144, 80),
                                    Color.FromArgb(104, 216, 0),
                                    Color.FromArgb(104, 216, 80),
                                    Color.FromArgb(104, 0, 168),
                                    Color.FromArgb(104, 0, 248),
                                    Color.FromArgb(104, 72, 168),
                                    Color.FromArgb(104, 72, 248),
                                    Color.FromArgb(104, 144, 168),
                                    Color.FromArgb(104, 144, 248),
                                    Color.FromArgb(104, 216, 168),
                                    Color.FromArgb(104, 216, 248),

                                    Color.FromArgb(104, 32, 0),
                                    Color.FromArgb(104, 32, 80),
                                    Color.FromArgb(104, 104, 0),
                                    Color.FromArgb(104, 104, 80),
                                    Color.FromArgb(104, 176, 0),
                                    Color.FromArgb(104, 176, 80),
                                    Color.FromArgb(104, 248, 0),
                                    Color.FromArgb(104, 248, 80),
                                    Color.FromArgb(104, 32, 168),
                                    Color.FromArgb(104, 32, 248),
                                    Color.FromArgb(104, 104, 168),
                                    Color.FromArgb(104, 104, 248),
                                    Color.FromArgb(104, 176, 168),
                                    Color.FromArgb(104, 176, 248),
                                    Color.FromArgb(104, 248, 168),
                                    Color.FromArgb(104, 248, 248),

                                    Color.FromArgb(144, 0, 0),
                                    Color.FromArgb(144, 0, 80),
                                    Color.FromArgb(144, 72, 0),
                                    Color.FromArgb(144, 72, 80),
                                    Color.FromArgb(144, 144, 0),
                                    Color.FromArgb(144, 144, 80),
                                    Color.FromArgb(144, 216, 0),
                                    Color.FromArgb(144, 216, 80),
                                    Color.FromArgb(144, 0, 168),
                                    Color.FromArgb(144, 0, 248),
                                    Color.FromArgb(144, 72, 168),
                                    Color.FromArgb(144, 72, 248),
                                    Color.FromArgb(144, 144, 168),
                                    Color.FromArgb(144, 144, 248),
                                    Color.FromArgb(144, 216, 168),
                                    Color.FromArgb(144, 216, 248),

                                    Color.FromArgb(144, 32, 0),
                                    Color.FromArgb(144, 32, 80),
                                    Color.FromArgb(144, 104, 0),
                                    Color.FromArgb(144, 104, 80),
                                    Color.FromArgb(144, 176, 0),
                                    Color.FromArgb(144, 176, 80),
                                    Color.FromArgb(144, 248, 0),
                                    Color.FromArgb(144, 248, 80),
                                    Color.FromArgb(144, 32, 168),
                                    Color.FromArgb(144, 32, 248),
                                    Color.FromArgb(144, 104, 168),
                                    Color.FromArgb(144, 104, 248),
                                    Color.FromArgb(144, 176, 168),
                                    Color.FromArgb(144, 176, 248),
                                    Color.FromArgb(144, 248, 168),
                                    Color.FromArgb(144, 248, 248),

                                    Color.FromArgb(176, 0, 0),
                                    Color.FromArgb(176, 0, 80),
                                    Color.FromArgb(176, 72, 0),
                                    Color.FromArgb(176, 72, 80),
                                    Color.FromArgb(176, 144, 0),
                                    Color.FromArgb(176, 144, 80),
                                    Color.FromArgb(176, 216, 0),
                                    Color.FromArgb(176, 216, 80),
                                    Color.FromArgb(176, 0, 168),
                                    Color.FromArgb(176, 0, 248),
                                    Color.FromArgb(176, 72, 168),
                                    Color.FromArgb(176, 72, 248),
                                    Color.FromArgb(176, 144, 168),
                                    Color.FromArgb(176, 144, 248),
                                    Color.FromArgb(176, 216, 168),
                                    Color.FromArgb(176, 216, 248),

                                    Color.FromArgb(176, 32, 0),
                                    Color.FromArgb(176, 32, 80),
                                    Color.FromArgb(176, 104, 0),
                                    Color.FromArgb(176, 104, 80),
                                    Color.FromArgb(176, 176, 0),
                                    Color.FromArgb(176, 176, 80),
                                    Color.FromArgb(176, 248, 0),
                                    Color.FromArgb(176, 248, 80),
                                    Color.FromArgb(176, 32, 168),
                                    Color.FromArgb(176, 32, 248),
                                    Color.FromArgb(176, 104, 168),
                                    Color.FromArgb(176, 104, 248),
                                    Color.FromArgb(176, 176, 168),
                                    Color.FromArgb(176, 176, 248),
                                    Color.FromArgb(176, 248, 168),
                                    Color.FromArgb(176, 248, 248),

                                    Color.FromArgb(216, 0, 0),
                                    Color.FromArgb(216, 0, 80),
                                    Color.FromArgb(216, 72, 0),
                                    Color.FromArgb(216, 72, 80),
                                    Color.FromArgb(216, 144, 0),
                                    Color.FromArgb(216, 144, 80),
                                    Color.FromArgb(216, 216, 0),
                                    Color.FromArgb(216, 216, 80),
                                    Color.FromArgb(216, 0, 168),
                                    Color.FromArgb(216, 0, 248),
                                    Color.FromArgb(216, 72, 168),
                                    Color.FromArgb(216, 72, 248),
                                    Color.FromArgb(216, 144, 168),
                                    Color.FromArgb(216, 144, 248),
                                    Color.FromArgb(216, 216, 168),
                                    Color.FromArgb(216, 216, 248),

                                    Color.FromArgb(216, 32, 0),
                                    Color.FromArgb(216, 32, 80),
                                    Color.FromArgb(216, 104, 0),
                                    Color.FromArgb(216, 104, 80),
                                    Color.FromArgb(216, 176, 0),
                                    Color.FromArgb(216, 176, 80),
                                    Color.FromArgb(216, 248, 0),
                                    Color.FromArgb(216, 248, 80),
                                    Color.FromArgb(216, 32, 168),
                                    Color.FromArgb(216, 32, 248),
                                    Color.FromArgb(216, 104, 168),
                                    Color.FromArgb(216, 104,248),
                                    Color.FromArgb(216, 176, 168),
                                    Color.FromArgb(216, 176, 248),
                                    Color.FromArgb(216, 248, 168),
                                    Color.FromArgb(216, 248, 248),

                                    Color.FromArgb(248, 0, 0),
                                    Color.FromArgb(248, 0, 80),
                                    Color.FromArgb(248, 72, 0),
                                    Color.FromArgb(248, 72, 80),
                                    Color.FromArgb(248, 144, 0),
                                    Color.FromArgb(248, 144, 80),
                                    Color.FromArgb(248, 216, 0),
                                    Color.FromArgb(248, 216, 80),
                                    Color.FromArgb(248, 0, 168),
                                    Color.FromArgb(248, 0, 248),
                                    Color.FromArgb(248, 72, 168),
                                    Color.FromArgb(248, 72, 248),
                                    Color.FromArgb(248, 144, 168),
                                    Color.FromArgb(248, 144, 248),
                                    Color.FromArgb(248, 216, 168),
                                    Color.FromArgb(248, 216, 248),
                                    
                                    Color.FromArgb(248, 32, 0),
                                    Color.FromArgb(248, 32, 80),
                                    Color.FromArgb(248, 104, 0),
                                    Color.FromArgb(248, 104, 80),
                                    Color.FromArgb(248, 176, 0),
                                    Color.FromArgb(248, 176, 80),
                                    Color.FromArgb(248, 248, 0),
                                    Color.FromArgb(248, 248, 80),
                                    Color.FromArgb(248, 32, 168),
                                    Color.FromArgb(248, 32, 248),
                                    Color.FromArgb(248, 104, 168),
                                    Color.FromArgb(248, 104, 248),
                                    Color.FromArgb(248, 176, 168),
                                    Color.FromArgb(248, 176, 248),
                                    Color.FromArgb(248, 248, 168),
                                    Color.FromArgb(248, 248, 248),
                                };
            #endregion
            #region m_ShortEntries
            // Compared by value in AddRecentColor and SetSelectedColor, the same way as the full
            // palette.
            m_ShortEntries = new[]
                {
                    Color.FromArgb(0, 0, 0),//Black
                    Color.FromArgb(248, 248, 248),//White
                    Color.FromArgb(72, 72, 80),//Grey
                    Color.FromArgb(176, 176, 168),//Light Grey
                    Color.FromArgb(248, 0, 0),//Red
                    Color.FromArgb(192, 0, 0),//Dark Red
                    Color.FromArgb(248, 0, 248),//Magenta
                    Color.FromArgb(248, 248, 0),//Yellow
                    Color.FromArgb(248, 192, 0),//Orange
                    Color.FromArgb(0, 248, 0),//Bright Green
                    Color.FromArgb(146, 208, 80),//Green
                    Color.FromArgb(0, 176, 80),//Dark Green
                    Color.FromArgb(0, 0, 248),//Bright Blue
                    Color.FromArgb(0, 176, 240),//Blue
                    Color.FromArgb(0, 248, 248),//Bright Cyan
                    Color.FromArgb(112, 48, 160)//Purple
                };

            #endregion //m_ShortEntries

            // Starts as 32 default Color values so the recent grid still has two rows when nothing
            // is stored.
            m_RecentEntries = new Color[recentCount];
            ID = 0;

            // Opens the per-user Visual Studio settings key read-only; the using block closes it,
            // including on the early return.
            using (var hkcu = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
            {
                // A missing value yields the supplied default, an empty string.
                string sInit = (string)hkcu.GetValue(RecentColorsRegistryKey, "");
                if (sInit == "")
                {
                    // Nothing stored: keep the default array.
                    return;
                }
                // Replaces the array with whatever was stored; AddRecentColor always writes the
                // full array of recentCount entries.
                m_RecentEntries = JsonConvert.DeserializeObject<Color[]>(sInit);
            }
        }

        /// <summary>
        /// clrOption selects the palette: 1 the short row, 0 the full 256, anything else the shared
        /// recent list.
        /// </summary>
        public ColorSwatch(int clrOption)
        {
            // Selection starts on the first swatch, so its frame appears on the first paint.
            SelectionIndex = 0;
            // Creates the tooltip and wires the Paint, key and mouse handlers; none of the
            // handlers below run without this call.
            InitializeComponent();

            // Lets the control take focus, which the click handlers request so that arrow keys
            // then reach KeyDown.
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;

            if (clrOption == 1)
            {
                m_Entries = m_ShortEntries;
            }
            else if (clrOption == 0)
            {
                m_Entries = m_FullEntries;
            }
            else
            {
                // Any other value, including negatives, selects the recent list.
                m_Entries = m_RecentEntries;
            }

            // Example: 256 entries give 16 rows, 16 give 1, 32 give 2.
            m_rows = m_Entries.Length/m_entriesInRow;
            // Post-increment, so the first instance gets 0.
            m_intId = ID++;
        }

        /// <summary>
        /// Claims the arrow, Return and Tab keys as input for this control so Windows Forms passes
        /// them to KeyDown instead of using them to move focus; every other key keeps the base
        /// behaviour.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    {
                        // Trace output stamps the key with the current tick count and the instance
                        // number.
                        var ticks = DateTime.Now.Ticks;
                        Trace.WriteLine(ticks + ": Up or Down - " + m_intId);
                        return true;
                    }
            }
            // Tab is claimed here as well, so it stays with the control; KeyDown has no branch for
            // it.
            if (keyData == Keys.Return || keyData == Keys.Tab)
            {
                var ticks = DateTime.Now.Ticks;
                Trace.WriteLine(ticks + ": Return - " + m_intId);
                return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Fills each swatch row by row at 18-pixel steps, then draws the selection frame last so
        /// it sits on top of the colors.
        /// </summary>
        private void ColorSwatch_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int x = m_marginX;
            int y = m_marginY;

            for (int i = 0; i < m_rows; i++)
            {
                for (int j = 0; j < m_entriesInRow; j++)
                {
                    // Row-major index; for row 1, column 1 this reads entry 17 and draws it at
                    // (20, 20).
                    Color clr = m_Entries[j + i*m_entriesInRow];
                    var rect = new Rectangle(x, y, m_swatchDX, m_swatchDY);
                    using (var pen = new SolidBrush(clr))
                    {
                        g.FillRectangle(pen, rect);
                    }
                    x += m_swatchDX + m_gapX;
                }
                // Back to the left margin before starting the next row.
                x = m_marginX;
                y += m_swatchDY + m_gapX;
            }
            // Redraws the frame at the current SelectionIndex, so a frame erased by HideSelection
            // comes back on the next paint.
            DrawSelection(g, SelectionIndex);
        }

        /// <summary>
        /// Takes focus first so keyboard navigation works after a click. HighlightSelected moves
        /// the frame and returns the hit index, or -1 when the click misses every swatch, in which
        /// case the selection and events are left alone.
        /// </summary>
        private void ColorSwatch_MouseClick(object sender, MouseEventArgs e)
        {
            Focus();
            var idx = HighlightSelected(e.Location);
            if (idx != -1)
            {
                SelectionIndex = idx;
                if (SwatchClicked != null)
                    SwatchClicked.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same path as a single click, but raises SwatchDoubleClicked.
        /// </summary>
        private void ColorSwatch_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Focus();
            var idx = HighlightSelected(e.Location);
            if (idx != -1)
            {
                SelectionIndex = idx;
                if (SwatchDoubleClicked != null)
                    SwatchDoubleClicked.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Hit test and redraw in one step: walks the grid with the same layout as Paint and, on
        /// the first swatch containing pt, erases the frame at the current SelectionIndex, draws
        /// one at the hit index through a temporary Graphics and returns that index. It does not
        /// change SelectionIndex; callers store the result. Returns -1 when no swatch contains pt.
        /// </summary>
        private int HighlightSelected(Point pt)
        {
            int x = m_marginX;
            int y = m_marginY;

            for (int i = 0; i < m_rows; i++)
            {
                for (int j = 0; j < m_entriesInRow; j++)
                {
                    Color clr = m_Entries[j + i * m_entriesInRow];
                    // Entries whose Name is "0" are never reported as hit, so clicking them
                    // selects nothing.
                    if (clr.Name == "0")
                    {
                        continue;
                    }

                    var rect = new Rectangle(x, y, m_swatchDX, m_swatchDY);

                    if (rect.Contains(pt))
                    {
                        // Drawing happens outside Paint, so a Graphics is created here and
                        // disposed before returning.
                        Graphics g = CreateGraphics();
                        UndrawSelection(g, SelectionIndex);
                        int idx = j + i*m_entriesInRow;
                        DrawSelection(g, idx);
                        g.Dispose();
                        return idx;
                    }
                    x += m_swatchDX + m_gapX;
                }
                x = m_marginX;
                y += m_swatchDY + m_gapY;
            }
            return -1;
        }
        /// <summary>
        /// Maps a palette index to its selection-frame rectangle, starting 2 pixels left of and
        /// above the swatch and 18 pixels on each side. Example: index 17 is row 1, column 1; the
        /// swatch is at (20, 20) and the frame at (18, 18) with size 18 by 18.
        /// </summary>
        private Rectangle RectFromIndex(int idx)
        {
            int i = idx/m_entriesInRow;
            int j = idx%m_entriesInRow;
            int x = m_marginX + ((m_swatchDX + m_gapX)*j);
            int y = m_marginY + ((m_swatchDY + m_gapY)*i);
            var rect = new Rectangle(x - 2, y - 2, m_swatchDX + 3, m_swatchDY + 3);
            return rect;
        }
        /// <summary>
        /// Finds the swatch under the pointer and, only when it differs from the last one, sets the
        /// tooltip to that color's HTML form; when the pointer is over no swatch the tooltip is
        /// hidden. Unlike the hit test, no entries are skipped here.
        /// </summary>
        private void ColorSwatch_MouseMove(object sender, MouseEventArgs e)
        {
            Point pt = e.Location;
            int x = m_marginX;
            int y = m_marginY;
            bool fBreak = false;

            for (int i = 0; i < m_rows; i++)
            {
                for (int j = 0; j < m_entriesInRow; j++)
                {
                    var rect = new Rectangle(x, y, m_swatchDX, m_swatchDY);
                    if (rect.Contains(pt))
                    {
                        if (i != m_lastRow || j != m_lastCol)
                        {
                            Color clr = m_Entries[j + i*m_entriesInRow];
                            m_lastRow = i;
                            m_lastCol = j;
                            // ColorTranslator.ToHtml gives a #RRGGBB string for colors built with
                            // FromArgb, such as the built-in palettes.
                            m_toolTip.SetToolTip(this, ColorTranslator.ToHtml(clr));
                            // Switching the tooltip off and back on restarts it with the new text.
                            m_toolTip.Active = false;
                            m_toolTip.Active = true;
                        }

                        // The flag carries the hit out of the inner loop, so the outer loop stops
                        // too and the tooltip is not hidden.
                        fBreak = true;
                        break;
                    }
                    x += m_swatchDX + m_gapX;
                }
                if (fBreak)
                    break;
                x = m_marginX;
                y += m_swatchDY + m_gapY;
            }

            if (!fBreak)
            {
                m_toolTip.Hide(this);
            }
        }

        /// <summary>
        /// Shows the current tooltip text just below the last hovered swatch. Example: row 0,
        /// column 0 gives px = 2 + 0 + 15 = 17 and py = 2 + 1*18 = 20, the swatch's right edge at
        /// the top of the next row. Before any swatch has been hovered, the tooltip's default
        /// position is used.
        /// </summary>
        private void ColorSwatch_MouseHover(object sender, EventArgs e)
        {
            string tt = m_toolTip.GetToolTip(this);
            if (m_lastRow != -1 && m_lastCol != -1)
            {
                int px = m_marginX + (m_lastCol*(m_swatchDX + m_gapX)) + m_swatchDX;
                int py = m_marginY + ((m_lastRow + 1)*(m_swatchDY + m_gapY));
                m_toolTip.Show(tt, this, px, py);
            }
            else
                m_toolTip.Show(tt, this);
        }

        /// <summary>
        /// Down and Right both step one entry forward, not one row; Up and Left step back. Both
        /// wrap: on the 16-color palette, Right at index 15 goes to 0 and Left at 0 goes to 15. The
        /// old frame is erased and the new one drawn at once, outside Paint.
        /// </summary>
        private void ColorSwatch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right)
            {
                Trace.WriteLine("received key.Down");
                Graphics g = CreateGraphics();
                UndrawSelection(g, SelectionIndex);
                SelectionIndex++;
                if (SelectionIndex > m_Entries.Length - 1)
                {
                    SelectionIndex = 0;
                }
                DrawSelection(g, SelectionIndex);
                g.Dispose();
                return;
            }
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left)
            {
                Trace.WriteLine("received key.Down");
                Graphics g = CreateGraphics();
                UndrawSelection(g, SelectionIndex);
                SelectionIndex--;
                if (SelectionIndex < 0)
                {
                    SelectionIndex = m_Entries.Length - 1;
                }
                DrawSelection(g, SelectionIndex);
                g.Dispose();
                return;
            }
            // Raises the double-click event without moving the selection, so handlers read the
            // SelectionIndex left by earlier clicks or arrow keys.
            if (e.KeyCode == Keys.Return)
            {
                if (SwatchDoubleClicked != null)
                    SwatchDoubleClicked.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Erases the frame without changing SelectionIndex; the next Paint draws it again.
        /// </summary>
        public void HideSelection()
        {
            Graphics g = CreateGraphics();
            UndrawSelection(g, SelectionIndex);
            g.Dispose();
        }
        /// <summary>
        /// Erases a frame by drawing over it in the control's background color with the same
        /// rectangle DrawSelection uses; negative indexes are ignored.
        /// </summary>
        private void UndrawSelection(Graphics g, int idx)
        {
            if (idx < 0)
                return;

            Color clr = BackColor;
            Rectangle rect = RectFromIndex(idx);

            using (var pen = new Pen(clr))
            {
                g.DrawRectangle(pen, rect);
            }
        }
        /// <summary>
        /// Draws the one-pixel gray frame around the swatch at idx; negative indexes are ignored.
        /// </summary>
        private void DrawSelection(Graphics g, int idx)
        {
            if (idx < 0)
                return;

            Rectangle rect = RectFromIndex(idx);

            using (var pen = new Pen(Color.Gray))
            {
                g.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// Reads the active palette at SelectionIndex; an index outside the array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public Color GetSelectedColor()
        {
            return m_Entries[SelectionIndex];
        }

        /// <summary>
        /// Selects the first entry equal to color and returns true, or returns false and leaves the
        /// selection as it was. It does not repaint, so the frame moves on the next Paint. Color's
        /// == also compares name and known-color state, not just channels, so a named color may not
        /// match an entry with the same ARGB value.
        /// </summary>
        public bool SetSelectedColor(Color color)
        {

            for (int i = 0; i < m_Entries.Length; i++)
            {
                if (color == m_Entries[i])
                {
                    SelectionIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a color to the shared recent list and saves it. Colors equal to an entry of either
        /// built-in palette are ignored. A color already in the list, compared by ARGB, moves to
        /// the front with the entries before it shifted down one; a new color goes to the front and
        /// the last entry drops off. The whole array is then written to the registry.
        /// </summary>
        internal static void AddRecentColor(Color color)
        {
            // is this a custom color? If so, exit.
            for (int i = 0; i < m_FullEntries.Length; i++)
            {
                // Uses Color ==, so only entries equal in name and state as well as channels count
                // as palette colors here.
                if (color == m_FullEntries[i])
                    return;
            }
            for (int i = 0; i < m_ShortEntries.Length; i++)
            {
                if (color == m_ShortEntries[i])
                    return;
            }
            // j is one past the position of the match, so 0 means not found.
            int j = 0;
            for (int i = 0; i < recentCount; i++)
            {
                // Compared by ARGB value alone, so a named and an unnamed color with the same
                // channels count as the same recent entry.
                if (color.ToArgb() == m_RecentEntries[i].ToArgb())
                {
                    j = i + 1;
                    break;
                }
            }

            // Example: list A, B, C, ... and color C gives j = 3; entries 2 and 1 take B and A,
            // and entry 0 becomes C, giving C, A, B, ... with no duplicate.
            if (j > 0)
            {
                for (int i = j - 1; i > 0; i--)
                {
                    m_RecentEntries[i] = m_RecentEntries[i - 1];
                }
                m_RecentEntries[0] = color;
            }
            else
            {
                // New color: everything shifts down one, so the entry at index 31 is lost.
                for (int i = recentCount - 1; i > 0; i--)
                {
                    m_RecentEntries[i] = m_RecentEntries[i - 1];
                }
                m_RecentEntries[0] = color;
            }

            // Opened writable; same key and value name the static constructor reads, so the list
            // is there again for the next load.
            using (var hkcu = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, writable: true))
            {
                // Serialized as indented JSON; the static constructor deserializes it back to
                // Color[].
                string serializeObject = JsonConvert.SerializeObject(m_RecentEntries, Formatting.Indented);
                hkcu.SetValue(RecentColorsRegistryKey, serializeObject);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes the tooltip created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // ColorSwatch
            // 
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ColorSwatch_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ColorSwatch_KeyDown);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ColorSwatch_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ColorSwatch_MouseDoubleClick);
            this.MouseHover += new System.EventHandler(this.ColorSwatch_MouseHover);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ColorSwatch_MouseMove);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Created in InitializeComponent and owned by components; its text follows the hovered
        /// swatch.
        /// </summary>
        private System.Windows.Forms.ToolTip m_toolTip;

        #endregion
    }
}
