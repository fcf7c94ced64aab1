using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalveLia.Workbench.Aam.SpyList;
using ZalveLia.Workbench.Aam.Dependencies;
using ZalveLia.Workbench.Controls.Monitoring;
using ZalveLia.Workbench.DependencyTree.Model;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control;
using System.Windows.Controls.Primitives;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Workbench.DependencyTree.UI
{
    /// <summary>
    /// Holds the selected TreeItemControl and publishes its data as SelectedItem. Handles two
    /// routed commands raised from its items: adding a value to the spy list, and opening the
    /// variable node of the variable's POU, or else its resource, in the solution hierarchy. Each
    /// command's query handler repeats the lookups its execute handler performs, so both handlers
    /// must be changed together.
    /// </summary>
    public class TreeControl : ContentControl
    {

        public TreeItemControl SelectedControl
        {
            get { return (TreeItemControl)GetValue(SelectedControlProperty); }
            set { SetValue(SelectedControlProperty, value); }
        }

        public static readonly DependencyProperty SelectedControlProperty =
            DependencyProperty.Register("SelectedControl", typeof(TreeItemControl), typeof(TreeControl),
            new PropertyMetadata(null, SelectedItemChanged));

        /// <summary>
        /// Deselects the previous control and publishes the new control's data context. When the
        /// new value is null, SelectedItem keeps its last value; a data context that is not an
        /// IWbDependencyItem sets it to null.
        /// </summary>
        private static void SelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TreeControl treeControl = (TreeControl)d;

            TreeItemControl itemOld = e.OldValue as TreeItemControl;
            if(itemOld!=null)
            {
                itemOld.IsSelected = false;
            }

            TreeItemControl itemNew= e.NewValue as TreeItemControl;
            if(itemNew!=null)
            {
                treeControl.SelectedItem = itemNew.DataContext as IWbDependencyItem;
            }
        }

        public IWbDependencyItem SelectedItem
        {
            get { return (IWbDependencyItem)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(IWbDependencyItem), typeof(TreeControl));


        /// <summary>
        /// The string and the Guid hold the same value; the Guid is compared with tree node types
        /// to find a library's variable node.
        /// </summary>
        public const string guidVariableNodeString = "650A448D-5910-4bd4-B461-7695E0D5EA73";

        public static Guid guidVariableNode = new Guid("650A448D-5910-4bd4-B461-7695E0D5EA73");


        /// <summary>
        /// Static commands shared by every instance. The constructor binds handlers for
        /// AddToSpyList and ViewDictionary, so they work only when raised on this control or routed
        /// up to it.
        /// </summary>
        public static RoutedUICommand AddToSpyList = new RoutedUICommand("AddToSpyList", "AddToSpyList", typeof(TreeControl));
        public static RoutedUICommand ViewDependencies = new RoutedUICommand("ViewDependencies", "ViewDependencies", typeof(TreeControl));
        public static RoutedUICommand EditVariable = new RoutedUICommand("EditVariable", "EditVariable", typeof(TreeControl));
        public static RoutedUICommand ViewDictionary = new RoutedUICommand("ViewDictionary", "ViewDictionnary", typeof(TreeControl));


        public TreeControl()
        {
            CommandBindings.Add(new CommandBinding(AddToSpyList, AddSpyList_Executed, AddSpyList_Query));
            CommandBindings.Add(new CommandBinding(ViewDictionary, ViewDictionary_Execute, ViewDictionary_Query));
        }

        private void ViewDictionary_Query(object sender, CanExecuteRoutedEventArgs e)
        {
            IAcfSolution solution = (IAcfSolution)((IServiceProvider)AcfShell.Shell).GetService(typeof(IAcfSolution));
            WbDependencyTreeItem item = e.Parameter as WbDependencyTreeItem;

            // Disabled by default. It is enabled only when the parameter is a tree item with a
            // variable, that variable has a POU or resource thread element, and that element's
            // solution node has a child of the variable node type.
            e.CanExecute = false;
            if (item != null && item.Variable != null)
            {
                IAcfElement threadElement = item.Variable.GetThreadElements<IAcfPou>().FirstOrDefault();
                if (threadElement == null)
                {
                    threadElement = item.Variable.GetThreadElements<IAcfResource>().FirstOrDefault();
                }
                if (threadElement != null)
                {
                    IAcfTreeNode libNode = solution.FindTreeNode(threadElement);
                    IAcfTreeNode varNode = libNode.Nodes.FirstOrDefault(n => n.NodeType.Guid == guidVariableNode);
                    if (varNode != null)
                    {
                        e.CanExecute = true;
                    }
                }

            }
            // Marked handled so the query does not route on to ancestors.
            e.Handled = true;
        }
        private void ViewDictionary_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            IAcfSolution solution = (IAcfSolution)((IServiceProvider)AcfShell.Shell).GetService(typeof(IAcfSolution));
            // Casts directly, because the query handler has already checked the parameter type.
            WbDependencyTreeItem item = (WbDependencyTreeItem)e.Parameter;

            e.Handled = false;
            if (item.Variable != null)
            {
                IAcfElement threadElement = item.Variable.GetThreadElements<IAcfPou>().FirstOrDefault();
                if (threadElement == null)
                {
                    threadElement = item.Variable.GetThreadElements<IAcfResource>().FirstOrDefault();
                }
                if (threadElement != null)
                {
                    IAcfTreeNode libNode = solution.FindTreeNode(threadElement);
                    IAcfTreeNode varNode = libNode.Nodes.FirstOrDefault(n => n.NodeType.Guid == guidVariableNode);
                    if (varNode != null)
                    {
                        // Sends command 2 of this command group to the node's hierarchy for its
                        // item id; nothing is sent when the hierarchy is not an IVsUIHierarchy.
                        Guid hierarchyWindowCmds = new Guid("60481700-078B-11D1-AAF8-00A0C9055A90");
                        if (varNode.Hierarchy is IVsUIHierarchy)
                        {
                            ((IVsUIHierarchy)varNode.Hierarchy).ExecCommand(varNode.ItemId, ref hierarchyWindowCmds, 2, 0, IntPtr.Zero, IntPtr.Zero);
                        }


                    }
                }

            }
            e.Handled = true;
        }

        private void AddSpyList_Query(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when the shell provides the spy list service and the parameter is a
            // ValueBase.
            IWbSpyListService spyListService = ((IServiceProvider)AcfShell.Shell).GetService(typeof(SWbSpyListService)) as IWbSpyListService;
            ValueBase valueBase = e.Parameter as ValueBase;

            e.CanExecute = spyListService != null && valueBase != null;
            e.Handled = true;
        }

        private void AddSpyList_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            IWbSpyListService spyListService = (IWbSpyListService)((IServiceProvider)AcfShell.Shell).GetService(typeof(SWbSpyListService));
            ValueBase valueBase = (ValueBase)e.Parameter;
            // Passes the value's variable access to the spy list window as a one-element array.
            spyListService.AddToSpyListWindow(new IAcfVariableAccess[] { valueBase.VariableAccess });

            e.Handled = true;
        }
    }
}
