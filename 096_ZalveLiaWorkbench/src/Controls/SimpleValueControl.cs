/*
 * Keeps the IsVisible flag of a ValueBase data context in line with whether this control can
 * actually be seen. Outside a ScrollViewer the flag copies the control's own IsVisible. Inside
 * one, the flag is also false when the control's bounds lie wholly outside the viewer's area. The
 * viewer found on Loaded is subscribed for scroll changes and released on Unloaded, and each
 * scroll or visibility change triggers the check again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZalveLia.Workbench.Controls.Monitoring;
using ZalveLia.Workbench.Wpf;

namespace ZalveLia.Workbench.Controls
{
    public class SimpleValueControl
        : ContentControl
    {
        ScrollViewer _scrollViewer;

        public SimpleValueControl()
        {
            this.Loaded += this.VariableInstanceControl_Loaded;
            this.Unloaded += this.VariableInstanceControl_Unloaded;
            this.IsVisibleChanged += this.VariableInstanceControl_IsVisibleChanged;
        }

        void VariableInstanceControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.ChechVisibility();
        }

        void VariableInstanceControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The nearest ScrollViewer ancestor is looked up once per load and kept for the
            // visibility checks.
            this._scrollViewer = WpfLinq.TryFindParent<ScrollViewer>(this);
            if (this._scrollViewer != null)
            {
                this._scrollViewer.ScrollChanged += this.ScrollViewer_ScrollChanged;
            }
        }

        void VariableInstanceControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this._scrollViewer != null)
            {
                this._scrollViewer.ScrollChanged -= this.ScrollViewer_ScrollChanged;
            }
            // Cleared so that checks after unloading fall back to the control's own IsVisible.
            this._scrollViewer = null;
        }

        void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            this.ChechVisibility();
        }

        void ChechVisibility()
        {
            var variableInstance = this.DataContext as ValueBase;
            if (variableInstance == null)
            {
                return;
            }
            if (this._scrollViewer == null)
            {
                variableInstance.IsVisible = this.IsVisible;
            }
            else // when inserted in IntelliSense dialog
            {
                try {
                // Maps the control's bounds into viewer coordinates. For example, a control 20
                // high at y=500 in a viewer 300 high gives no intersection, so the value is marked
                // invisible.
                var relativePos = this.TransformToAncestor(this._scrollViewer).TransformBounds(new Rect(new Point(0, 0), this.RenderSize));
                var intersection = Rect.Intersect(new Rect(new Point (0, 0), this._scrollViewer.RenderSize), relativePos);               
                if (intersection == Rect.Empty)
                {
                    variableInstance.IsVisible = false;
                }
                else
                {
                    variableInstance.IsVisible = this.IsVisible;
                }
                }
                catch(InvalidOperationException)
                {}
            }
        }
    }
}
