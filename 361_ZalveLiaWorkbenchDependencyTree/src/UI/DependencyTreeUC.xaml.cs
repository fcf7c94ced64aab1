/*
 * Displays the dependency tree of one variable inside a scroll viewer whose content is scaled by a
 * transform. Setting Variable builds a WbDependencyTree through the variable's builder service and
 * makes it the data context. Loaded centres the view on centerItem. Left-drag pans the view, and
 * Ctrl+wheel steps the slider through fixed zoom levels. A slider change rescales the content and
 * re-scrolls so the viewport centre, or the mouse, stays over the same content. The mouse position
 * recorded by the wheel handler is shared with the slider and scroll-changed handlers, and the
 * scroll-changed handler consumes it after the extent changes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Aam.CrossReference;
using ZalveLia.Workbench.Aam.Dependencies;
using ZalveLia.Workbench.Aam.SpyList;
using ZalveLia.Workbench.DependencyTree.Model;

namespace ZalveLia.Workbench.DependencyTree.UI
{
    /// <summary>
    /// Interaction logic for DependencyTreeUC.xaml
    /// </summary>
    public partial class DependencyTreeUC : UserControl
    {

        public DependencyTreeUC()
        {
            InitializeComponent();

            scrollViewer.ScrollChanged += new ScrollChangedEventHandler(OnScrollViewerScrollChanged);
            scrollViewer.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
            // Both the tunnelling and bubbling button-up events end a drag, so a release still
            // ends it when a child element marks the bubbling event handled.
            scrollViewer.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
            scrollViewer.PreviewMouseWheel += new MouseWheelEventHandler(OnPreviewMouseWheel);
            scrollViewer.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown);
            scrollViewer.MouseMove += new MouseEventHandler(OnMouseMove);

            slider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(OnSliderValueChanged);

            Loaded += new RoutedEventHandler(DependencyTreeUC_Loaded);
        }

        private void DependencyTreeUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Finds the centre of centerItem in grid coordinates and subtracts half the viewport
            // size. A centre at (800,600) with a 400x300 viewport scrolls to offsets (600,450),
            // which places centerItem in the middle.
            GeneralTransform gt = centerItem.TransformToAncestor(grid);
            Point posCenterInGrid = gt.Transform(new Point(0, 0));
            posCenterInGrid.Offset(centerItem.ActualWidth / 2, centerItem.ActualHeight / 2);
            Point viewPort = new Point(scrollViewer.ViewportWidth / 2, scrollViewer.ViewportHeight / 2);
            double offsetX = posCenterInGrid.X - viewPort.X;
            double offsetY = posCenterInGrid.Y - viewPort.Y;
            scrollViewer.ScrollToHorizontalOffset(offsetX);
            scrollViewer.ScrollToVerticalOffset(offsetY);

            // Copies the sizes measured for leftItem and rightItem at load onto the dummy grids;
            // this code does not copy later size changes.
            dummyLeftGrid.Width = leftItem.ActualWidth;
            dummyLeftGrid.Height = leftItem.ActualHeight;
            dummyRightGrid.Width = rightItem.ActualWidth;
            dummyRightGrid.Height = rightItem.ActualHeight;
        }

        /// <summary>
        /// The tree lives in DataContext; the getter yields null whenever DataContext holds
        /// anything else.
        /// </summary>
        private WbDependencyTree DependencyTree
        {
            get { return DataContext as WbDependencyTree; }
            set { DataContext = value; }
        }

        IAcfVariable _variable;

        public IAcfVariable Variable
        {
            get { return _variable; }
            set
            {
                _variable = value;

                // When the variable offers no builder, nothing is rebuilt: Variable returns the
                // new variable while the previous tree remains the data context.
                IWbDependencyTreeBuilder dtBuilder = _variable.GetService(typeof(IWbDependencyTreeBuilder)) as IWbDependencyTreeBuilder;
                if (dtBuilder != null)
                {
                    WbDependencyTree dt = new WbDependencyTree(_variable);
                    // The tree is filled, both root items reset their HasItem state, and the
                    // contexts are initialised, all before the tree is assigned, so bindings see
                    // only the finished tree.
                    dtBuilder.FillDependencyTree(dt);
                    ((WbDependencyTreeItem)dt.BackwardDependency).ResetHasItem();
                    ((WbDependencyTreeItem)dt.ForwardDependency).ResetHasItem();
                    dt.InitContexts();
                    this.DependencyTree = dt;
                }
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Any move without the left button ends a drag, which also covers a release that
            // neither button-up handler saw.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                scrollViewer.Cursor = Cursors.Arrow;
                scrollViewer.ReleaseMouseCapture();
                lastDragPoint = null;
                return;
            }

            // lastDragPoint is set only by a left press inside the viewport, so moves after a
            // press elsewhere do not pan.
            if (lastDragPoint != null)
            {
                scrollViewer.Cursor = Cursors.ScrollAll;

                Point curDragPoint = e.GetPosition(scrollViewer);
                // The offset changes opposite to the pointer so the content follows it. Moving the
                // pointer 10 pixels right lowers HorizontalOffset by 10.
                double deltaX = curDragPoint.X - lastDragPoint.Value.X;
                double deltaY = curDragPoint.Y - lastDragPoint.Value.Y;

                lastDragPoint = curDragPoint;

                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - deltaX);
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - deltaY);
            }
        }

        /// <summary>
        /// Last pointer position in scroll-viewer coordinates during a pan; null when no pan is in
        /// progress.
        /// </summary>
        private Point? lastDragPoint;

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(scrollViewer);
            // Presses beyond the viewport, such as on the scroll bars, do not start a pan.
            if( p.X <= scrollViewer.ViewportWidth && p.Y < scrollViewer.ViewportHeight)
            {
                lastDragPoint = p;
            }
        }

        /// <summary>
        /// Mouse position in grid coordinates, recorded on Ctrl+wheel. It makes the slider handler
        /// zoom around the mouse, and the scroll-changed handler clears it after using it.
        /// </summary>
        private Point? lastMousePositionOnTarget;

        /// <summary>
        /// Ascending zoom levels. The wheel moves to the next level above or below the current
        /// value, so from 1.1 it goes up to 1.2 or down to 1. At 8, wheeling up changes nothing.
        /// </summary>
        readonly static double[] _zooms = new double[] { .25, .5, .75, 1, 1.2, 1.5, 2, 4, 8 };

        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                lastMousePositionOnTarget = Mouse.GetPosition(grid);

                if (e.Delta > 0)
                {
                    foreach (double zoom in _zooms)
                    {
                        if (zoom > slider.Value)
                        {
                            slider.Value = zoom;
                            break;
                        }
                    }
                }
                if (e.Delta < 0)
                {
                    foreach (double zoom in _zooms.AsEnumerable().Reverse())
                    {
                        if (zoom < slider.Value)
                        {
                            slider.Value = zoom;
                            break;
                        }
                    }
                }
                // Marking the event handled stops the scroll viewer from also scrolling on a
                // Ctrl+wheel.
                e.Handled = true;
            }
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            scrollViewer.Cursor = Cursors.Arrow;
            scrollViewer.ReleaseMouseCapture();
            lastDragPoint = null;
        }

        private void OnSliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The scale is multiplied by the ratio of the new value to the old one rather than
            // being set to it, so going from 1 to 1.5 multiplies both axes by 1.5.
            double ratio = slider.Value / e.OldValue;
            scaleTransform.ScaleX *= ratio;
            scaleTransform.ScaleY *= ratio;

            Point centerOfViewport = new Point(scrollViewer.ViewportWidth / 2, scrollViewer.ViewportHeight / 2);

            if (lastMousePositionOnTarget.HasValue)
            {
                centerOfViewport = Mouse.GetPosition(scrollViewer);
            }

            // The content point under the pivot is scaled by the ratio, and the pivot is then
            // subtracted so that point stays under it. With offset 100, pivot 200 and ratio 2, the
            // point is at 600 and the new offset is 400.
            double absPosX = (scrollViewer.HorizontalOffset + centerOfViewport.X) * ratio;
            double absPosY = (scrollViewer.VerticalOffset + centerOfViewport.Y) * ratio;

            scrollViewer.ScrollToHorizontalOffset(absPosX - centerOfViewport.X);
            scrollViewer.ScrollToVerticalOffset(absPosY - centerOfViewport.Y);
        }

        private void OnScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Reacts only when the extent changes, which is what a scale change produces once
            // layout has run; ordinary scrolling is ignored.
            if (e.ExtentHeightChange != 0 || e.ExtentWidthChange != 0)
            {
                Point? targetBefore = null;
                Point? targetNow = null;

                if (lastMousePositionOnTarget.HasValue)
                {
                    targetBefore = lastMousePositionOnTarget;
                    targetNow = Mouse.GetPosition(grid);

                    lastMousePositionOnTarget = null;
                }

                if (targetBefore.HasValue)
                {
                    double deltaXInTargetPixels = targetNow.Value.X - targetBefore.Value.X;
                    double deltaYInTargetPixels = targetNow.Value.Y - targetBefore.Value.Y;

                    // Converts grid units to extent pixels. If grid.Width or grid.Height is not
                    // set, it is NaN, the offsets become NaN and the correction is skipped.
                    double multiplicatorX = e.ExtentWidth / grid.Width;
                    double multiplicatorY = e.ExtentHeight / grid.Height;

                    double newOffsetX = scrollViewer.HorizontalOffset - deltaXInTargetPixels * multiplicatorX;
                    double newOffsetY = scrollViewer.VerticalOffset - deltaYInTargetPixels * multiplicatorY;

                    if (double.IsNaN(newOffsetX) || double.IsNaN(newOffsetY))
                    {
                        return;
                    }

                    scrollViewer.ScrollToHorizontalOffset(newOffsetX);
                    scrollViewer.ScrollToVerticalOffset(newOffsetY);
                }
            }
        }

        private void OnLocationDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Acts only when the double-clicked element's data context is cross-reference info,
            // which is bound to the first library among the variable's thread elements, or to null
            // if there is none.
            IWbCrossReferenceInfo info = ((FrameworkElement)sender).DataContext as IWbCrossReferenceInfo;
            if (info != null)
            {
                var lib = DependencyTree.Variable.GetThreadElements<IAcfLibrary>().FirstOrDefault();
                info.Bind(lib);
            }
        }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
