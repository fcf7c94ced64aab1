namespace ZalveLia.Workbench.DeviceView.UI
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Workbench.DeviceView.Model;
    using ZalveLia.Workbench.DeviceView.Sources;
    using ZalveLia.Workbench.Wpf;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Interaction logic for TreeNodeItemUC.xaml.
    /// </summary>
    public partial class TreeNodeItemUC
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TreeNodeItemUC"/> class.
        /// </summary>
        public TreeNodeItemUC()
        {
            InitializeComponent();
            // The IsReadOnly watcher is attached on Loaded and detached on Unloaded, so a control
            // loaded again holds a single handler.
            Loaded += TreeNodeItemUC_Loaded;
            Unloaded += TreeNodeItemUC_Unloaded;
        }

        /// <summary>
        /// Handles the Loaded event of the TreeNodeItemUC control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void TreeNodeItemUC_Loaded(object sender, RoutedEventArgs e)
        {
            DependencyPropertyDescriptor textBoxIsReadOnly = DependencyPropertyDescriptor.FromProperty(TextBoxBase.IsReadOnlyProperty, typeof(TextBox));
            textBoxIsReadOnly.RemoveValueChanged(textBox, IsReadOnlyChanged);
            textBoxIsReadOnly.AddValueChanged(textBox, IsReadOnlyChanged);
        }

        /// <summary>
        /// Handles the Unloaded event of the TreeNodeItemUC control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void TreeNodeItemUC_Unloaded(object sender, RoutedEventArgs e)
        {
            DependencyPropertyDescriptor textBoxIsReadOnly = DependencyPropertyDescriptor.FromProperty(TextBoxBase.IsReadOnlyProperty, typeof(TextBox));
            textBoxIsReadOnly.RemoveValueChanged(textBox, IsReadOnlyChanged);
        }

        /// <summary>
        /// Handles the IsReadOnlyChanged event of the TreeNodeItemUC control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void IsReadOnlyChanged(object sender, EventArgs e)
        {
            // A read-only caption must not take focus, so that clicks and keys reach the tree item
            // instead of the text box.
            if (textBox.IsReadOnly)
            {
                textBox.Focusable = false;
                return;
            }

            // Give a chance to receive focus-
            textBox.Focusable = true;
            // Leaving read-only starts an edit: focus the box and select all so typing replaces
            // the caption.
            textBox.Focus();
            textBox.SelectAll();
        }

        /// <summary>
        /// Handles the MouseDoubleClick event of the ContentControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void ContentControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var contentControl = (ContentControl)sender;
            var nodeinfo = (NodeInfo)contentControl.DataContext;
            // The event stays unhandled when the node reports it did not act, so default handling
            // such as expand or collapse still runs.
            e.Handled = nodeinfo.OnDoubleClick();
        }

        /// <summary>
        /// Handles the MouseRightButtonUp event of the ContentControl control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void ContentControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var contentControl = (ContentControl)sender;
            var nodeinfo = (NodeInfo)contentControl.DataContext;
            // The node is selected before the menu opens so the menu's commands act on the node
            // that was clicked.
            nodeinfo.IsSelected = true;
            nodeinfo.TreeNode.Select();

            // The position is taken relative to this control and converted to screen coordinates,
            // which the shell menu expects.
            Point screenPoint = e.GetPosition(this);
            Point screenSpacePoint = PointToScreen(screenPoint);
            ShowContextMenu(nodeinfo.MenuId, nodeinfo.MenuGuid, screenSpacePoint.X, screenSpacePoint.Y);
            e.Handled = true;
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
            // Uses the text box's DataContext rather than the caller's node; both are expected to
            // be the same NodeInfo.
            var nodeinfo = (NodeInfo)textBox.DataContext;

            IVsUIShell uiShell = ((IServiceProvider)AcfShell.Shell).GetService(typeof(SVsUIShell)) as IVsUIShell;

            if (uiShell == null)
            {
                return VSConstants.E_FAIL;
            }

            var points = new POINTS[1];
            points[0].x = (short)x;
            points[0].y = (short)y;

            int result = uiShell.ShowContextMenu(
                0, 
                ref menuGroup, 
                menuId, 
                points, 
                nodeinfo);

            return result;
        }

        /// <summary>
        /// Handles the KeyUp event of the TextBox control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            // Enter ends editing; LostKeyboardFocus then also runs when focus moves to the parent
            // item, which raises the caption change.
            var nodeInfo = (NodeInfo)textBox.DataContext;
            nodeInfo.IsReadOnly = true;

            // The control can sit in a tree or in the resource list, so both container types are
            // tried.
            UIElement parent = textBox.TryFindParent<TreeViewItem>();
            if (parent == null)
            {
                parent = textBox.TryFindParent<ListBoxItem>();
            }

            if (parent != null)
            {
                parent.Focus();
            }
        }

        /// <summary>
        /// Handles the LostKeyboardFocus event of the TextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyboardFocusChangedEventArgs"/> instance containing the event data.</param>
        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Any focus loss commits the edit, whether from Enter, a click elsewhere, or switching
            // windows.
            var nodeInfo = (NodeInfo)textBox.DataContext;
            nodeInfo.IsReadOnly = true;
            nodeInfo.NotifyCaptionChanged();
        }

        /// <summary>
        /// Handles the Click event of the Button control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var elemet = (FrameworkElement)sender;
            var nodeInfo = (NodeInfo)elemet.DataContext;

            // If the IOC editor is used, we need to update the PropertyGrid
            UpdatePropertyGrid(nodeInfo);

            nodeInfo.OpenDictionnary();
            e.Handled = true;
        }

        /// <summary>
        /// Updates the property grid.
        /// when the dictionary editor is call to ensure
        /// that informations shown in the grid are always up-to-date.
        /// </summary>
        /// <param name="nodeInfo">The node info.</param>
        private void UpdatePropertyGrid(NodeInfo nodeInfo)
        {
            var deviceViewUC = this.TryFindParent<DeviceViewUC>();
            if (deviceViewUC == null)
            {
                return;
            }

            var deviceViewContainer = (DeviceViewContainer)deviceViewUC.DataContext;
            var viewPresenter = (ViewPresenter)deviceViewContainer.BreadCrumbData.SelectedPresenter;
            IServiceProvider vsWindow = deviceViewContainer.WindowPane;
            var trackSel = vsWindow.GetService(typeof(STrackSelection)) as IVsTrackSelectionEx;

            if (trackSel == null)
            {
                return;
            }

            var propertyObject = nodeInfo.PropertyObject;
            Microsoft.VisualStudio.Shell.SelectionContainer container = null;
            if (propertyObject != null)
            {
                // Same selection container as in the resource list: the property object is
                // selected and the view is also selectable.
                container = new Microsoft.VisualStudio.Shell.SelectionContainer(true, false)
                {
                    SelectableObjects = new[] { propertyObject, viewPresenter.View },
                    SelectedObjects = new[] { propertyObject }
                };
            }
            else
            {
                container = new Microsoft.VisualStudio.Shell.SelectionContainer(true, false)
                {
                    SelectableObjects = new[] { viewPresenter.View },
                    SelectedObjects = new object[0]
                };
            }

            // Pairs with the Release in finally; leaving it out would leak one COM reference each
            // time the dictionary is opened.
            IntPtr pUnkSelContainer = Marshal.GetComInterfaceForObject(container, typeof(ISelectionContainer));
            try
            {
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
        /// Handles the MouseLeftButtonUp event of the ContentControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void ContentControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
           var contentControl = (ContentControl)sender;
           var nodeInfo = (NodeInfo)contentControl.DataContext;
           // Only sets the model flag; unlike a right-click, it does not call TreeNode.Select.
           nodeInfo.IsSelected = true;
        }
    }
}
