using ZalveLia.Workbench.Controls.Monitoring;
using ZalveLia.Workbench.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace ZalveLia.Workbench.DependencyTree.UI
{
	/// <summary>
	/// Describes the SimpleValueControl.
	/// </summary>
	public class SimpleValueControl : ContentControl
    {
        /// <summary>
        /// Set on Loaded and cleared on Unloaded so the scroll handler never outlives the visual
        /// tree connection.
        /// </summary>
        private ScrollViewer _scrollViewer;
		/// <summary>
		/// SimpleValueControl constructor.
		/// </summary>
		public SimpleValueControl()
		{
            // Visibility is recomputed on visibility change and on every scroll, so the value only
            // reports visible while it is in the viewport.
            Loaded += VariableInstanceControl_Loaded;
            Unloaded += VariableInstanceControl_Unloaded;
            IsVisibleChanged += VariableInstanceControl_IsVisibleChanged;
		}

        private void VariableInstanceControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ChechVisibility();            
        }

        private void VariableInstanceControl_Loaded(object sender, RoutedEventArgs e)
        {
            // This can be null when there is no scrolling ancestor; visibility then falls back to
            // IsVisible alone.
            _scrollViewer = WpfLinq.TryFindParent<ScrollViewer>(this);
            if (_scrollViewer != null)
            {
                _scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
            }
        }

        private void VariableInstanceControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_scrollViewer != null)
            {
                // Detaching keeps the ScrollViewer from holding this control alive after it is
                // unloaded.
                _scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;                
            }
            _scrollViewer = null;
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ChechVisibility();   
        }

	    /// <summary>
	    /// Writes the on-screen state into the ValueBase so updates can be limited to values the
	    /// user can see. A non-ValueBase DataContext is ignored.
	    /// </summary>
	    private void ChechVisibility()
	    {
            var value = DataContext as ValueBase;
            if (value == null)
            {
                return;
            }

            if (_scrollViewer == null)
	        {
		        value.IsVisible = IsVisible;
                return;
		    }

                // Get a transformation object that knows how to convert
                // the origin and dimensions of this item relative to the
                // ScrollViewer's viewport.
                GeneralTransform transform = TransformToAncestor(_scrollViewer);

                // Calculate the bounds of this item relative to the ScrollViewer's viewport.
                Rect boundsInViewer = transform.TransformBounds(new Rect(new Point(0, 0), RenderSize));

                // Calculate the intersection of the item bounds and the ScrollViewer bounds.  When this is done, the
                // top left corner of the item bounds should be located at the origin of viewport bounds.
                Rect intersectBounds = Rect.Intersect(new Rect(new Point(0, 0), _scrollViewer.RenderSize),
                    boundsInViewer);

                // If the item is above the ScrollViewer viewport or below the ScrollViewer Viewport set the value to False.
                // The intersect rectangle will return Rect.Empty if the item is completely outside of the ScrollViewer
                // bounds.
                if (intersectBounds == Rect.Empty)
                {
                    // Fully outside the viewport, e.g. a 20-high item at y = -30 in a 200-high
                    // viewer, gives an empty intersection.
                    value.IsVisible = false;
                    return;
                }
                // The item is at least partially visible, set the value to True.
                value.IsVisible = IsVisible;
	    }
	}
}
