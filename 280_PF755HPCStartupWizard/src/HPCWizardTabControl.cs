/*
 * A tab control that, outside the designer, takes over its own painting and fills whatever area
 * needs redrawing with the system window colour, so no tabs, borders or page content are drawn by
 * it.
 */
namespace PF755HPC_StartupWizard
{
    using System.Windows.Forms;
    using System.Drawing;

    public class HPCWizardTabControl : TabControl
    {
        public HPCWizardTabControl()
        {
        }

        protected override void OnCreateControl()
        {
            if (!DesignMode)
                SetStyle(ControlStyles.UserPaint |
                         ControlStyles.Opaque |
                         ControlStyles.ResizeRedraw |
                         ControlStyles.AllPaintingInWmPaint, true);

            base.OnCreateControl();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Window, e.ClipRectangle);
        }
    }
}
