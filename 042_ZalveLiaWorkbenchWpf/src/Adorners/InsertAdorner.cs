using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ZalveLia.Workbench.Wpf.Controls;

namespace ZalveLia.Workbench.Wpf.Adorners
{
	/// <summary>
	/// Draws the line where a drop would insert: above the item under the pointer when the pointer
	/// is in its upper half, else below it (the place DragDropDecorator's drop gives as Index).
	/// </summary>
	public class InsertAdorner : Adorner
	{
		private readonly ItemsControl _itemsControl;
		private readonly AdornerLayer _adornerLayer;
		private static readonly Pen LinePen = new Pen(Brushes.Black, 2);

		public InsertAdorner(ItemsControl itemsControl, AdornerLayer adornerLayer)
			: base(itemsControl)
		{
			_itemsControl = itemsControl;
			_adornerLayer = adornerLayer;
			IsHitTestVisible = false;
			if (_adornerLayer != null)
			{
				_adornerLayer.Add(this);
			}
		}

		/// <summary>
		/// The line's start and end in the list's coordinates; null while the pointer is over no item.
		/// </summary>
		public Point? LineStart { get; private set; }

		public Point? LineEnd { get; private set; }

		public void UpdatePosition(DragEventArgs e)
		{
			UpdatePosition(e.GetPosition(_itemsControl));
		}

		public void UpdatePosition(Point position)
		{
			LineStart = LineEnd = null;
			var container = Helper.GetContainerFromItemsControl(_itemsControl, position);
			if (container == null)
			{
				return;
			}
			var origin = container.TranslatePoint(new Point(0, 0), _itemsControl);
			double y = Helper.IsPointInTopHalf(_itemsControl, container, position)
				? origin.Y
				: origin.Y + container.RenderSize.Height;
			LineStart = new Point(origin.X, y);
			LineEnd = new Point(origin.X + container.RenderSize.Width, y);
		}

		public void Destroy()
		{
			if (_adornerLayer != null)
			{
				_adornerLayer.Remove(this);
			}
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			if (LineStart.HasValue && LineEnd.HasValue)
			{
				drawingContext.DrawLine(LinePen, LineStart.Value, LineEnd.Value);
			}
		}
	}
}
