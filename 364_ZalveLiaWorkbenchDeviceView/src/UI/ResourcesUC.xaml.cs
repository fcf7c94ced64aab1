namespace ZalveLia.Workbench.DeviceView.UI
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Workbench.DeviceView.Model;
    using ZalveLia.Workbench.DeviceView.Sources;
    using ZalveLia.Workbench.Wpf;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Interaction logic for ResourcesUC.xaml.
    /// </summary>
    public partial class ResourcesUC
    {
        /// <summary>
        /// The hit results list
        /// </summary>
        private readonly List<FrameworkElement> _hitResultsList = new List<FrameworkElement>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourcesUC"/> class.
        /// </summary>
        public ResourcesUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Filter the items.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="FilterEventArgs"/> instance containing the event data.</param>
        private void FilterResources(object sender, FilterEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Item;
            // Only nodes whose Element is an IAcfResource are listed. The cast assumes every
            // source item is a NodeInfo and throws otherwise.
            e.Accepted = nodeInfo.Element is IAcfResource;
        }

        /// <summary>
        /// Handles the SelectionChanged event of the ListBox control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NodeInfo selectedItem = null;

            // Mirrors the ListBox selection onto the model flags, clearing removed items before
            // setting added ones so a node in both lists ends up selected.
            foreach (NodeInfo node in e.RemovedItems.OfType<NodeInfo>())
            {
                node.IsSelected = false;
            }

            foreach (NodeInfo node in e.AddedItems.OfType<NodeInfo>())
            {
                node.IsSelected = true;
            }

            var treeNodeInfo = (TreeNodeInfo)DataContext;

            // Picking a resource takes the selection away from the owning tree node, so only one
            // of them is marked selected.
            if (e.AddedItems.Count > 0)
            {
                selectedItem = (NodeInfo)e.AddedItems[0];
                treeNodeInfo.Node.IsSelected = false;
            }

            // Empty selection falls back to the owning tree node, so the property grid shows the
            // node instead of going blank.
            if (selectedItem == null)
            {
                selectedItem = treeNodeInfo.Node;
                treeNodeInfo.Node.IsSelected = true;
            }

            // Outside a DeviceViewUC there is no window pane to publish the selection to, so the
            // model flags are updated but the shell is not told.
            var deviceViewUC = this.TryFindParent<DeviceViewUC>();
            if (deviceViewUC == null)
            {
                return;
            }

            var deviceViewContainer = (DeviceViewContainer)deviceViewUC.DataContext;
            // Assumes the breadcrumb's selected presenter is a ViewPresenter; any other presenter
            // type throws here.
            var viewPresenter = (ViewPresenter)deviceViewContainer.BreadCrumbData.SelectedPresenter;
            IServiceProvider vsWindow = deviceViewContainer.WindowPane;
            var trackSel = vsWindow.GetService(typeof(STrackSelection)) as IVsTrackSelectionEx;
            if (trackSel == null)
            {
                return;
            }

            object propertyObject = null;
            if (selectedItem != null)
            {
                propertyObject = selectedItem.PropertyObject;
            }

            Microsoft.VisualStudio.Shell.SelectionContainer container = null;
            if (propertyObject != null)
            {
                // The view is always offered as selectable so the grid can switch to it; only the
                // node's property object starts selected.
                container = new Microsoft.VisualStudio.Shell.SelectionContainer(true, false)
                {
                    SelectableObjects = new[] { propertyObject, viewPresenter.View },
                    SelectedObjects = new[] { propertyObject }
                };
            }
            else
            {
                // With no property object, nothing is selected and the grid shows no properties,
                // but the view stays selectable.
                container = new Microsoft.VisualStudio.Shell.SelectionContainer(true, false)
                {
                    SelectableObjects = new[] { viewPresenter.View },
                    SelectedObjects = new object[0]
                };
            }

            // GetComInterfaceForObject returns an AddRef'd pointer; the finally releases that
            // reference even if OnSelectChangeEx throws.
            IntPtr pUnkSelContainer = Marshal.GetComInterfaceForObject(container, typeof(ISelectionContainer));
            try
            {
                // Null hierarchy with VSITEMID_NIL publishes only the selection container, not a
                // hierarchy item.
                trackSel.OnSelectChangeEx(
                    IntPtr.Zero,
                    VSConstants.VSITEMID_NIL,
                    null,
                    pUnkSelContainer);
            }
            finally
            {
                Marshal.Release(pUnkSelContainer);
            }
        }

        /// <summary>
        /// Handles the MouseLeftButtonUp event of the ListBox control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void ListBox_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Point mousePos = e.GetPosition(this);
            // The list is shared by both mouse handlers and filled by ResultCallback, so it must
            // be cleared before each hit test.
            _hitResultsList.Clear();
            VisualTreeHelper.HitTest(this, null, ResultCallback, new PointHitTestParameters(mousePos));

            // A click on a resource item is left to the ListBox; only clicks on empty space clear
            // the selection.
            if (_hitResultsList.Count != 0)
            {
                return;
            }

            listBox.SelectedItem = null;
            listBox.Focus();
        }

        /// <summary>
        /// Handles the MouseRightButtonUp event of the listBox control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void listBox_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            Point mousePos = e.GetPosition(this);
            _hitResultsList.Clear();
            VisualTreeHelper.HitTest(this, null, ResultCallback, new PointHitTestParameters(mousePos));

            // Right-click on a resource item is left to the item; on empty space the owning node's
            // menu is shown instead.
            if (_hitResultsList.Count > 0)
            {
                return;
            }

            var treeNodeInfo = (TreeNodeInfo)DataContext;
            var nodeInfo = treeNodeInfo.Node;
            
            // If selected, deselect the item when right click in order to popup the context menu for the resource.
            // However, after processing the context menu, if not dismissed, does not select the item.
            listBox.SelectedItem = null;

            Point screenSpacePoint = PointToScreen(mousePos);
            ShowContextMenu(nodeInfo.MenuId, nodeInfo.MenuGuid, screenSpacePoint.X, screenSpacePoint.Y);
            e.Handled = true;

            // Added code to force the list item to be redrawn in order to obtain the "Selected" visual effect
            Brush saveBrush = BackGrid.Background;
            // Setting a different brush and restoring the saved one makes the grid re-render; the
            // end value equals the start value.
            BackGrid.Background = Brushes.WhiteSmoke;
            BackGrid.Background = saveBrush;
        }

        /// <summary>
        /// Called each time a result from hit test is available.
        /// </summary>
        /// <param name="result">The hit test result.</param>
        /// <returns>
        /// The <see cref="HitTestResultBehavior"/> indicating the continuation of the operation.
        /// </returns>
        private HitTestResultBehavior ResultCallback(HitTestResult result)
        {
            var element = result.VisualHit as FrameworkElement;
            // Only hits whose DataContext is a NodeInfo with an IAcfResource property object count
            // as hitting a resource. Continue collects every visual under the point, not just the
            // topmost.
            if (element is IInputElement)
            {
                NodeInfo clickedElement = element.DataContext as NodeInfo;
                if (clickedElement != null && clickedElement.PropertyObject is IAcfResource)
                {
                    _hitResultsList.Add(element);
                }
            }

            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// Shows the context menu.
        /// </summary>
        /// <param name="menuId">The menu id.</param>
        /// <param name="menuGroup">The menu group.</param>
        /// <param name="x">The x-coordinate of the shortcut menu.</param>
        /// <param name="y">The y-coordinate of the shortcut menu.</param>
        /// <returns>The result code.</returns>
        protected virtual int ShowContextMenu(int menuId, Guid menuGroup, double x, double y)
        {
            var treeNodeInfo = (TreeNodeInfo)DataContext;
            var nodeInfo = treeNodeInfo.Node;

            IVsUIShell uiShell = ((IServiceProvider)AcfShell.Shell).GetService(typeof(SVsUIShell)) as IVsUIShell;
            if (uiShell == null)
            {
                return VSConstants.E_FAIL;
            }

            var points = new POINTS[1];
            // POINTS holds 16-bit coordinates, so screen positions beyond the short range wrap
            // when cast.
            points[0].x = (short)x;
            points[0].y = (short)y;

            // The NodeInfo is passed as the command target. Returns E_FAIL when the shell service
            // is missing, otherwise the shell's result.
            int result = uiShell.ShowContextMenu(
                0, 
                ref menuGroup, 
                menuId, 
                points, 
                nodeInfo);
            return result;
        }
    }
}
