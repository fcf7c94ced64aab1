/*
 * Property-grid editor for colors stored as uint values in ColorPalette's encoding. In mono mode
 * it shows a drop-down list offering black and (248,248,248) gray; otherwise it opens
 * ColorPicker's modal dialog. Either way the chosen Color is converted back to a uint, and the
 * grid swatch decodes the value the same way.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
	/// <summary> color editor for all ui.
	/// </summary>
	public class ColorEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Must match the branch taken in EditValue: DropDown lets the editor service host the
			// list, Modal lets ColorPicker show its own dialog.
			var stuUITypeEditorEditStyle = ColorPalette.IsMono ? UITypeEditorEditStyle.DropDown : UITypeEditorEditStyle.Modal;
			return stuUITypeEditorEditStyle;
		}

		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			Color color;

			// Values of any other type are returned untouched; null starts from 0, which decodes
			// to black.
			if (value != null)
			{
				if (value.GetType() != typeof(uint))
				{
					return value;
				}
				color = ColorPalette.TranslateColor((uint)value);
			}
			else
			{
				color = ColorPalette.TranslateColor(0);
			}

			if (ColorPalette.IsMono)
			{
				this.m_EditorSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				var selector = new ListBox
				{
					Dock = DockStyle.Fill,
					IntegralHeight = false,
					DrawMode = DrawMode.OwnerDrawFixed
				};

				selector.MouseClick += this.selector_MouseClick;
				selector.DrawItem += this.selector_DrawItem;
				selector.Items.Add("#000000");
				selector.Items.Add("#F8F8F8");
				selector.Height = selector.PreferredHeight;
				// DropDownControl blocks until the drop-down closes, here on any click in the
				// list, so SelectedItem is read after the choice; with nothing selected the value
				// stays unchanged.
				this.m_EditorSvc.DropDownControl(selector);

				var predefinedColor = (string)selector.SelectedItem;
				if (predefinedColor == null)
				{
					return value;
				}

				if (predefinedColor == "#000000")
				{
					return ColorPalette.TranslateColor(Color.FromArgb(0, 0, 0));
				}
				if (predefinedColor == "#F8F8F8")
				{
					return ColorPalette.TranslateColor(Color.FromArgb(248, 248, 248));
				}

				return value;
			}
			else
			{
				var pkDlg = new ColorPicker();
				if (pkDlg.PopupColorPicker(color))
				{
					// PickedColorUnit re-encodes the chosen Color so the property keeps its uint
					// type; a cancelled dialog returns the original value.
					return pkDlg.PickedColorUnit;
				}
				return value;
			}


		}

		private void selector_DrawItem(object sender, DrawItemEventArgs e)
		{
			var lstObj = (ListBox)sender;
			e.DrawBackground();
			var r = e.Bounds;

			var brushObj = new SolidBrush(Color.FromArgb(248, 248, 248));
			switch (e.Index)
			{
				case 0:
					e.Graphics.DrawRectangle(Pens.Black, new Rectangle(r.Left, r.Top, 16, r.Height - 2));
					e.Graphics.FillRectangle(Brushes.Black, new Rectangle(r.Left + 1, r.Top + 1, 15, r.Height - 3));
					break;

				case 1:
					e.Graphics.DrawRectangle(Pens.Black, new Rectangle(r.Left, r.Top, 16, r.Height - 2));
					e.Graphics.FillRectangle(brushObj, new Rectangle(r.Left + 1, r.Top + 1, 15, r.Height - 3));
					break;
			}

			// Moves the text 18 px right to clear the 16 px swatch and its outline.
			r.Offset(18, 0);
			e.Graphics.DrawString(lstObj.Items[e.Index].ToString(), e.Font, Brushes.Black, r);
			e.DrawFocusRectangle();
		}

		private void selector_MouseClick(object sender, MouseEventArgs e)
		{
			if (this.m_EditorSvc != null) this.m_EditorSvc.CloseDropDown();
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs pv)
		{
			// Expects a uint in the same encoding EditValue returns.
			if (pv.Value != null)
			{
				var cLr = ColorPalette.TranslateColor((uint)pv.Value);
				var brushObj = new SolidBrush(cLr);
				pv.Graphics.FillRectangle(brushObj, pv.Bounds);
			}
		}
		#region private data
		/// <summary>
		/// Kept between EditValue and selector_MouseClick so a click can close the drop-down
		/// EditValue opened.
		/// </summary>
		private IWindowsFormsEditorService m_EditorSvc = null;
		#endregion
	}
}
