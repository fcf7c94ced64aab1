using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZalveLia.Workbench.Wpf.Controls
{
	/// <summary>
	/// Finds the item of an ItemsControl under a point, for drag and drop.
	/// </summary>
	internal static class Helper
	{
		/// <summary>
		/// The item container (e.g. ListBoxItem) under the point of the list, or null.
		/// </summary>
		internal static UIElement GetContainerFromItemsControl(ItemsControl itemsControl, Point point)
		{
			var element = itemsControl.InputHitTest(point) as DependencyObject;
			while (element != null && element != itemsControl)
			{
				if (itemsControl.ItemContainerGenerator.ItemFromContainer(element) != DependencyProperty.UnsetValue)
				{
					return element as UIElement;
				}
				element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
			}
			return null;
		}

		/// <summary>
		/// The data item under the point of the list, or null when the point is on no item.
		/// </summary>
		internal static object GetDataObjectFromItemsControl(ItemsControl itemsControl, Point point)
		{
			var container = GetContainerFromItemsControl(itemsControl, point);
			return container == null ? null : itemsControl.ItemContainerGenerator.ItemFromContainer(container);
		}

		/// <summary>
		/// Whether the point (in the list's coordinates) lies above the middle of the container.
		/// </summary>
		internal static bool IsPointInTopHalf(ItemsControl itemsControl, UIElement container, Point point)
		{
			var origin = container.TranslatePoint(new Point(0, 0), itemsControl);
			return point.Y < origin.Y + container.RenderSize.Height / 2;
		}
	}
}
