using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ZalveLia.Workbench.Wpf.Adorners
{
	/// <summary>
	/// Shows the dragged item, drawn with the decorator's DataTemplate, half transparent at the
	/// pointer while it moves over the list.
	/// </summary>
	public class DragAdorner : Adorner
	{
		private readonly ContentPresenter _presenter;
		private readonly AdornerLayer _adornerLayer;
		private double _left;
		private double _top;

		public DragAdorner(object dragData, DataTemplate dragTemplate, UIElement adornedElement, AdornerLayer adornerLayer)
			: base(adornedElement)
		{
			_adornerLayer = adornerLayer;
			_presenter = new ContentPresenter { Content = dragData, ContentTemplate = dragTemplate, Opacity = 0.7 };
			IsHitTestVisible = false;
			AddVisualChild(_presenter);
			if (_adornerLayer != null)
			{
				_adornerLayer.Add(this);
			}
		}

		public double Left
		{
			get { return _left; }
		}

		public double Top
		{
			get { return _top; }
		}

		/// <summary>
		/// Moves the preview to the point (in the adorned element's coordinates).
		/// </summary>
		public void UpdatePosition(double left, double top)
		{
			_left = left;
			_top = top;
			if (_adornerLayer != null)
			{
				_adornerLayer.Update(AdornedElement);
			}
		}

		public void Destroy()
		{
			if (_adornerLayer != null)
			{
				_adornerLayer.Remove(this);
			}
		}

		protected override int VisualChildrenCount
		{
			get { return 1; }
		}

		protected override Visual GetVisualChild(int index)
		{
			return _presenter;
		}

		protected override Size MeasureOverride(Size constraint)
		{
			_presenter.Measure(constraint);
			return _presenter.DesiredSize;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			_presenter.Arrange(new Rect(finalSize));
			return finalSize;
		}

		public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
		{
			var result = new GeneralTransformGroup();
			result.Children.Add(base.GetDesiredTransform(transform));
			result.Children.Add(new TranslateTransform(_left, _top));
			return result;
		}
	}
}
