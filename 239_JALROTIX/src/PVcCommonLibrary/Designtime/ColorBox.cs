/*
 * Paints a swatch filled with Color inside a sunken 3D border, adding a focus rectangle around the
 * client area while focused. Clicking takes focus, and entering or leaving repaints so that
 * rectangle appears or disappears.
 */
using System.Drawing;
using System.Windows.Forms;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
	/// <summary> color custom control.
	/// </summary>
	public class ColorBox : UserControl
	{
		public Color Color { get; set; }

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			base.OnMouseDown(e);
		}

		protected override void OnEnter(System.EventArgs e)
		{
			Invalidate();
			base.OnEnter(e);
		}

		protected override void OnLeave(System.EventArgs e)
		{
			Invalidate();
			base.OnLeave(e);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			Rectangle r = ClientRectangle;

			if (Focused)
			{
				ControlPaint.DrawFocusRectangle(pe.Graphics, r);
			}

			// The 2 px inset keeps the border inside the focus rectangle, and the second inset by
			// the system border size keeps the fill from covering the border.
			r.Inflate(-2, -2);
			ControlPaint.DrawBorder3D(pe.Graphics, r, Border3DStyle.Sunken);

			int borderWidth = SystemInformation.BorderSize.Width;
			int borderHeight = SystemInformation.BorderSize.Height;
			r.Inflate(-borderWidth, -borderHeight);

			var solidBrush = new SolidBrush(Color);
			pe.Graphics.FillRectangle(solidBrush, r);
		}
	}
}
