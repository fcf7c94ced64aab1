/*
 * Draws a small translucent black triangle near the right edge of the adorned element to show a
 * sort direction: pointing down for Descending, pointing up otherwise.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.ComponentModel;

namespace ZalveLia.Workbench.Wpf.Adorners
{
	public class SortAdorner : Adorner
	{
		public ListSortDirection Direction
		{
			get;
			private set;
		}

		public SortAdorner(UIElement element, ListSortDirection dir)
			: base(element)
		{
			this.Direction = dir;
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);

			var size = this.AdornedElement.RenderSize;
			// Elements narrower than 20 units get no arrow.
			if (size.Width < 20)
				return;

			// The 10x5 triangle goes 15 units in from the right and is centred vertically; for a
			// 100x25 element the offset is (85, 10).
			drawingContext.PushTransform(
				new TranslateTransform(
					this.AdornedElement.RenderSize.Width - 15,
					(this.AdornedElement.RenderSize.Height - 5) / 2));

			drawingContext.PushOpacity(0.3);
			drawingContext.DrawGeometry(Brushes.Black, null,
				this.Direction == ListSortDirection.Descending ? DescGeometry : AscGeometry);
			drawingContext.Pop();
		}

		private static readonly Geometry DescGeometry =
			Geometry.Parse("M 0,0 L 10,0 L 5,5 Z");

		private static readonly Geometry AscGeometry =
			Geometry.Parse("M 0,5 L 10,5 L 5,0 Z");
	}
}
