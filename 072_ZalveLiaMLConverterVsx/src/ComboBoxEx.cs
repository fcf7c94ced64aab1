/*
 * Widens a ComboBox to fit its drop-down content. When the template is applied, the selection is
 * held aside. On Loaded, the popup child's unconstrained desired width becomes MinWidth and the
 * selection is restored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZalveLia.MLConverter.Vsx
{
	public class ComboBoxEx : ComboBox
	{
		int _selected;

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			_selected = SelectedIndex;
			SelectedIndex = -1;
			// Removing the handler first keeps a single subscription if the template is applied
			// again.
			Loaded -= ComboBoxExLoaded;
			Loaded += ComboBoxExLoaded;
		}

		void ComboBoxExLoaded(object sender, RoutedEventArgs e)
		{
			Loaded -= ComboBoxExLoaded;
			var popup = GetTemplateChild("PART_Popup") as Popup;
			if (popup != null)
			{
				var border = popup.Child as FrameworkElement;
				if (border != null)
				{
					border.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
					this.MinWidth = border.DesiredSize.Width;
				}
			}
			SelectedIndex = _selected;
		}

	}
}
