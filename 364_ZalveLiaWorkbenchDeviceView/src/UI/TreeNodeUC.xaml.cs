/*
 * Hosts a tree of NodeInfo items whose root context is a TreeNodeInfo, and keeps Visual Studio's
 * property window and an embedded editor in step with the selected node. On load, the bound
 * TreeNodeInfo selects its node. Each change of tree selection, or a call to NavigateTo, ends in
 * RefreshTree, which publishes the node's property object through the track-selection service and
 * swaps the content control to the node's user control. Drag and drop carries a single
 * IAcfTreeNode in an IAcfTreeNode[] payload and passes drag-over and drop to the AcfTreeNode under
 * the cursor through WinForms event arguments.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using ZalveLia.Workbench;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.DeviceView.Model;
using ZalveLia.Workbench.DeviceView.Sources;
using ZalveLia.Workbench.Wpf;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Controls.Parameters;
using ZalveLia.Workbench.Wpf.Controls;
using ZalveLia.Workbench.DeviceView.UI;

namespace ZalveLia.Workbench.DeviceView.UI {
    /// <summary>
    /// Interaction logic for TreeNodeUC.xaml
    /// </summary>
    public partial class TreeNodeUC : IWbNavigate, IDisposable {

        #region ctor
        public TreeNodeUC() {
            InitializeComponent();
            // Initial selection waits for Loaded, when DataContext has been set and the control
            // sits in the visual tree.
            Loaded += new RoutedEventHandler( TreeNodeUC_Loaded );
            IsVisibleChanged += new DependencyPropertyChangedEventHandler( TreeNodeUC_IsVisibleChanged );
        }

        #endregion

        #region IsVisibleChanged

        void TreeNodeUC_IsVisibleChanged( object sender, DependencyPropertyChangedEventArgs e ) {
        }
        #endregion

        #region Loaded
        // on load on the user control
        void TreeNodeUC_Loaded( object sender, RoutedEventArgs e ) {
            // If DataContext is unset or of another type, the load does nothing and no node is
            // selected.
            TreeNodeInfo treeNodeInfo = DataContext as TreeNodeInfo;

            if (treeNodeInfo == null) {
                return;
            }

            treeNodeInfo.SelectNode();
        }

        #endregion

        #region SelectionChanged
        // when selection is changed in the treeview
        private void TreeView_SelectedItemChanged( object sender, RoutedPropertyChangedEventArgs<object> e ) {
            // The node being left is locked to read-only before the new one is shown.
            NodeInfo oldNode = e.OldValue as NodeInfo;

            if (oldNode != null) {
                oldNode.IsReadOnly = true;
            }

            // NewValue is null when the selection is cleared; RefreshTree then empties the content
            // control.
            NodeInfo newNode = e.NewValue as NodeInfo;

            RefreshTree( newNode );
        }
        #endregion

        #region RefreshTree
        /// <summary>
        /// Does two independent updates: pushes the node's property object to the property window,
        /// then loads the node's editor into contentControl; a null node clears both.
        /// </summary>
        void RefreshTree( NodeInfo newNode ) {
            // get current DeviceViewUC in wich this node belongs
            DeviceViewUC deviceViewUC = WpfLinq.TryFindParent<DeviceViewUC>( this );

            // this node is no more available
            if (deviceViewUC == null) {
                // When the control is not inside a DeviceViewUC, neither the property window nor
                // the content is updated.
                return;
            }

            // Direct casts: a DataContext or selected presenter of another type throws
            // InvalidCastException here.
            DeviceViewContainer viewContainer = (DeviceViewContainer)deviceViewUC.DataContext;
            ViewPresenter selectedPresenter = (ViewPresenter)viewContainer.BreadCrumbData.SelectedPresenter;

            IServiceProvider serviceProvider = viewContainer.WindowPane;

            // query for the "track selection" service
            IVsTrackSelectionEx trackSelection = serviceProvider.GetService( typeof( STrackSelection ) ) as IVsTrackSelectionEx;

            // Without the track-selection service, the property window is skipped but the content
            // control is still refreshed.
            if (trackSelection != null) {
                // the value to pass (null or existing property object)
                object propertyObject = null;

                // retrieve it
                if (newNode != null) {
                    propertyObject = newNode.PropertyObject;
                }

                SelectionContainer selContainer = null;

                // With a property object, both it and the presenter's view can be selected, and
                // the property object is the selected one. Without it, only the view is offered
                // and nothing is selected.
                if (propertyObject != null) {
                    // newNode cannot be null here, because propertyObject is only set from a
                    // non-null node.
                    newNode.TreeNode.Select();

                    // create a selection container
                    selContainer = new SelectionContainer( true, false ) {
                        // specify properties as SelectableObjects
                        SelectableObjects = new[] { propertyObject, selectedPresenter.View },
                        SelectedObjects = new[] { propertyObject },
                    };
                }
                else {
                    // create a selection container
                    selContainer = new SelectionContainer( true, false ) {
                        // specify properties as SelectableObjects
                        SelectableObjects = new[] { selectedPresenter.View },
                        SelectedObjects = new object[] { }
                    };
                }

                // get the COM interface
                var ptrSelContainer = Marshal.GetComInterfaceForObject( selContainer, typeof( ISelectionContainer ) );

                // No hierarchy pointer is passed, so the selection is reported through the
                // container alone.
                try {
                    // show properties
                    trackSelection.OnSelectChangeEx( IntPtr.Zero, uint.MaxValue, null, ptrSelContainer );
                }
                finally {
                    // GetComInterfaceForObject added a COM reference; releasing it in finally
                    // drops that reference even if OnSelectChangeEx throws.
                    Marshal.Release( ptrSelContainer ); // we are responsible to release this COM RefCount Property
                }
            }

            if (newNode != null) {
                IWbCompositeView compositeView = newNode.TreeNodeInfo.CompositeView;
                // Cast: the composite view's source must implement IWbDataTemplateSource or this
                // throws.
                IWbDataTemplateSource source = (IWbDataTemplateSource)compositeView.Source;
                // May return null; the content control is then set to null.
                Control publisher = source.GetUserControl( newNode.TreeNode );

                // update WbPouInfo if any
                if (publisher != null) {
                    WbPouInfo wbPouInfoCtx = publisher.DataContext as WbPouInfo;
                    if (wbPouInfoCtx != null) {
                        // Gives the POU editor the window pane's service provider so it can reach
                        // the same services.
                        wbPouInfoCtx.ServiceProvider = serviceProvider;
                    }
                }

                this.contentControl.Content = publisher;
            }
            else {
                this.contentControl.Content = null;
            }
        }
        #endregion

        #region RecursivelyClearSelections
        /// <summary>
        /// Depth-first over Nodes: clears the node's own flag and the TreeNodeInfo's recorded state
        /// for it, then does the same for every descendant.
        /// </summary>
        void RecursivelyClearSelections( NodeInfo nodeInfo ) {
            nodeInfo.IsSelected = false;
            nodeInfo.TreeNodeInfo.SetIsSelectedState( nodeInfo, false );

            foreach (NodeInfo node in nodeInfo.Nodes) {
                RecursivelyClearSelections( node );
            }
        }
        #endregion

        #region IWbNavigate
        // navigate to specified object(s)
        public void NavigateTo( params object[] parameters ) {
            // With null parameters, or none of type IAcfTreeNode, no search runs and the tree is
            // only refreshed from its current selection.
            if (parameters != null) {
                // get the parameter which is a tree Node
                IAcfTreeNode treeNode = parameters.OfType<IAcfTreeNode>().FirstOrDefault();

                // is not null
                if (treeNode != null) {

                    // Cast only reached when a tree node was passed; a DataContext of another type
                    // throws here.
                    TreeNodeInfo treeNodeInfo = (TreeNodeInfo)DataContext;

                    // recursively clear selections
                    RecursivelyClearSelections( treeNodeInfo.Node );

                    // search recursively then select this node
                    SelectNode( treeNodeInfo.Node, treeNode );
                }
            }

            // update UI
            RefreshTree( treeView.SelectedItem as NodeInfo );
        }

        // select specified node
        bool SelectNode( NodeInfo nodeInfo, IAcfTreeNode treeNode ) {
            // Returns true when this node or any descendant matches by reference. Each visited
            // node is unselected first, and each ancestor of a match is expanded. For root→A→B
            // with B matching, B is selected and returns true, A is expanded and returns true, and
            // then root is expanded.
            nodeInfo.IsSelected = false;

            if (nodeInfo.TreeNode == treeNode) {
                nodeInfo.IsSelected = true;

                return true;
            }

            bool expanded = false;

            // Siblings are still searched after a match, so every matching branch gets selected
            // and expanded.
            foreach (NodeInfo node in nodeInfo.Nodes) {
                bool hasChild = SelectNode( node, treeNode );

                if (hasChild) {
                    expanded = true;
                }
            }

            // Expansion is only ever set to true here; branches without a match keep their current
            // state.
            if (expanded) {
                nodeInfo.IsExpanded = true;
            }

            return expanded;
        }
        #endregion

        #region OnPrepareDrag
        // handler for starting Drag (the drag source first request for data to initiate drag .. )
        void OnPrepareDrag( object sender, DragDropEventArgs e ) {
            // source is not a NodeInfo -> return
            NodeInfo source = e.ItemData as NodeInfo;

            // Drags whose item is not a NodeInfo never start.
            if (source == null)
                return;

            // The single node goes into an array keyed by the array type, which is the format
            // OnCanDrop and OnDoDrop look for; DoDragDrop blocks until the drag ends.
            DataObject data = new DataObject( typeof( IAcfTreeNode[] ), new IAcfTreeNode[] { source.TreeNode } );
            DragDrop.DoDragDrop( (DependencyObject)sender, data, DragDropEffects.Move );
        }
        #endregion

        #region CanDrop
        // handle possibilities of dropping
        void OnCanDrop( object sender, DragDropEventArgs e ) {
            // Read even when the payload is not usable; a DataContext that is not a TreeNodeInfo
            // throws here.
            TreeNodeInfo nodeInfo = (TreeNodeInfo)DataContext;

            // provide the dropped type (tree node)
            if (e.Data.GetDataPresent( typeof( IAcfTreeNode[] ) )) {
                // get the source
                IAcfTreeNode[] source = (IAcfTreeNode[])e.Data.GetData( typeof( IAcfTreeNode[] ) );

                // provide a single selection
                if (source.Length == 1) {
                    NodeInfo over = e.OverData as NodeInfo;
                    AcfTreeNode overNode = null;

                    if (over != null) {
                        // Cast: the node under the cursor must be an AcfTreeNode or this throws.
                        overNode = (AcfTreeNode)over.TreeNode;
                    }

                    IAcfTreeNode treeNode = source[0];

                    if (overNode != null) {
                        // Wraps the WPF data with the target's selected element so the target node
                        // can judge the drop.
                        WbDataObjectWrapper WbData = new WbDataObjectWrapper( overNode.Selection.Element, e.Data );

                        // Zero key state and coordinates, all effects allowed, and None as the
                        // starting effect; the target sets Effect to answer.
                        var dragEventArgs = new System.Windows.Forms.DragEventArgs( WbData, 0, 0, 0, System.Windows.Forms.DragDropEffects.All, System.Windows.Forms.DragDropEffects.None );
                        overNode.CallOnDragOver( dragEventArgs );

                        // Only a Move answer changes ItemData. FindNodeInfo may return null when
                        // the dragged node is not in this tree.
                        if (dragEventArgs.Effect == System.Windows.Forms.DragDropEffects.Move) {
                            e.ItemData = FindNodeInfo( nodeInfo.Node, treeNode );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pre-order search over InnerNodes by reference equality; returns the first match or null.
        /// </summary>
        NodeInfo FindNodeInfo( NodeInfo nodeInfo, IAcfTreeNode node ) {
            if (nodeInfo.TreeNode == node)
                return nodeInfo;

            foreach (var innerNode in nodeInfo.InnerNodes) {
                var result = FindNodeInfo( innerNode, node );

                if (result != null)
                    return result;
            }

            return null;
        }

        #endregion

        #region OnDoDrop
        // handle dropping behavior
        void OnDoDrop( object sender, DragDropEventArgs e ) {
            // provide the dropped type (tree node)
            if (e.Data.GetDataPresent( typeof( IAcfTreeNode[] ) )) {
                // get the source
                IAcfTreeNode[] source = (IAcfTreeNode[])e.Data.GetData( typeof( IAcfTreeNode[] ) );

                // provide a single selection
                if (source.Length == 1) {
                    NodeInfo over = e.OverData as NodeInfo;
                    AcfTreeNode overNode = null;

                    if (over != null) {
                        overNode = (AcfTreeNode)over.TreeNode;
                    }

                    IAcfTreeNode treeNode = source[0];

                    if (overNode != null) {
                        // convert our drag arguments to WinForms
                        WbDataObjectWrapper WbData = new WbDataObjectWrapper( overNode.Selection.Element, e.Data );

                        // Same conversion as in OnCanDrop. Whether the drop happens is left to the
                        // target node; nothing is checked afterward.
                        System.Windows.Forms.DragEventArgs dragEventArgs = new System.Windows.Forms.DragEventArgs( WbData, 0, 0, 0, System.Windows.Forms.DragDropEffects.All, System.Windows.Forms.DragDropEffects.None );

                        overNode.CallOnDragDrop( dragEventArgs );
                    }
                }
            }
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Only a TreeNodeInfo DataContext is disposed; any other context is left as it is.
        /// </summary>
        public void Dispose() {
            // get context
            TreeNodeInfo nodeInfo = DataContext as TreeNodeInfo;

            // threre is a node
            if (nodeInfo != null) {
                // dispose it to dereference events
                nodeInfo.Dispose();
            }
        }
        #endregion
    }
}
