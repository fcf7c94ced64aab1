using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities.WinForms
{
    /// <summary>Helpers on a control's child controls.</summary>
    public static class Controls
    {
        /// <summary>Removes every child of type T from the container and disposes it.</summary>
        public static void RemoveAndDisposeAll<T>(Control container) where T : Control
        {
            foreach (T child in container.Controls.OfType<T>().ToList())
            {
                container.Controls.Remove(child);
                child.Dispose();
            }
        }
    }

    /// <summary>A panel drawn with a one-pixel border of BorderColor.</summary>
    public class CustomPanel : Panel
    {
        private Color borderColor = Color.Black;

        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, borderColor, ButtonBorderStyle.Solid);
        }
    }
}
