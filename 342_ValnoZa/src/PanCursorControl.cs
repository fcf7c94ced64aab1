/*
 * Transparent, fixed-size panel that paints a cursor image. Setting CursorType to a cursor other
 * than the default resizes the panel to that cursor's size, a null value is ignored, and OnPaint
 * draws the current cursor into the client area; DiagramViewer keeps this control when it purges
 * other children.
 */
using System.Windows.Forms;
using System.Drawing;
namespace ValnoZa
{
[System.Diagnostics.DebuggerStepThrough]
class PanCursorControl : Panel
{
    private Cursor m_CursorType = Cursors.Default;
    public PanCursorControl()
    {
        this.SetStyle(ControlStyles.FixedWidth |
            ControlStyles.FixedHeight |
            ControlStyles.AllPaintingInWmPaint, true);
        this.BackColor = Color.Transparent;
    }

    public Cursor CursorType
    {
        get { return m_CursorType; }
        set
        {
            if (value == null)
                return;
            m_CursorType = value;
            if (m_CursorType != Cursors.Default)
                this.Size = m_CursorType.Size;
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        m_CursorType.Draw(e.Graphics, this.ClientRectangle);
    }
}
}
