/*
 * Renders one dependency tree entry as a templated control and routes its commands. Select marks
 * the item selected, and the IsSelected change callback pushes the control into the nearest
 * TreeControl ancestor's SelectedControl. ViewDependencies asks the shell's dependency tree
 * service to open a tree for the item's variable. EditVariable opens the debug variable dialog for
 * the item's value subscription, and is enabled only when that service resolves, the value's
 * instance is online and a subscription exists.
 */
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Aam.DebugVariableControl;
using ZalveLia.Workbench.Aam.Dependencies;
using ZalveLia.Workbench.Controls.Monitoring;
using ZalveLia.Workbench.DependencyTree.Model;
using ZalveLia.Workbench.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace ZalveLia.Workbench.DependencyTree.UI
{
	/// <summary>
	/// Describes the TreeItemControl.
	/// </summary>
	public class TreeItemControl : Control
	{
        /// <summary>
        /// Changes run IsSelectedChanged, which only acts when the value turns true; clearing it
        /// leaves the tree's SelectedControl untouched.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
                "IsSelected",
                typeof(bool),
                typeof(TreeItemControl),
                new PropertyMetadata(false, IsSelectedChanged));

        /// <summary>
        /// Defaults to true, so each item starts expanded.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register(
                "IsExpanded",
                typeof(bool),
                typeof(TreeItemControl),
                new PropertyMetadata(true));

		/// <summary>
		/// Tree item control constructor
		/// </summary>
		static TreeItemControl()
		{
            // Makes WPF look up the theme style keyed by this type instead of the base Control
            // style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeItemControl), new FrameworkPropertyMetadata(typeof(TreeItemControl)));
		}

        public TreeItemControl()
        {
            // The bindings sit on the item itself, so a command raised inside this item's template
            // reaches these handlers as it bubbles up.
            CommandBindings.Add(new CommandBinding(MediaCommands.Select, SelectExecuted));
            CommandBindings.Add(new CommandBinding(TreeControl.ViewDependencies, ViewDependencies_Executed));
            
            CommandBindings.Add(new CommandBinding(TreeControl.EditVariable, EditVariable_Executed, EditVariable_CanExecute));
        }

        private void EditVariable_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var service = AcfShell.Shell.GetService(typeof (SWbDebugVariableControl)) as IWbDebugVariableControl;
            var dependency = (WbDependencyTreeItem) DataContext;

            // Starts disabled, so a missing variable instance or value leaves the command off;
            // Handled stops the query from bubbling on to outer bindings.
            e.CanExecute = false;
            if (dependency.VariableInstance != null && dependency.VariableInstance.Value != null)
            {
                ValueBase value = dependency.VariableInstance.Value;
                if (service != null && value.Instance.IsOnline && value.Subscription != null)
                {
                    e.CanExecute = true;
                }
            }
            e.Handled = true;
        }

        private void EditVariable_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var service = AcfShell.Shell.GetService(typeof(SWbDebugVariableControl)) as IWbDebugVariableControl;
            // Uses the same three conditions as EditVariable_CanExecute, so the dialog opens only
            // in the state the command was enabled for.
            var dependency = (WbDependencyTreeItem)DataContext;
            if (dependency.VariableInstance != null && dependency.VariableInstance.Value != null)
            {
                ValueBase value = dependency.VariableInstance.Value;
                if (service != null && value.Instance.IsOnline && value.Subscription != null )
                {
                    service.ShowDialog(value.Subscription);
                }
            }
        }

        private void ViewDependencies_Executed(object sender, ExecutedRoutedEventArgs e)
        {
	        var svc = (IWbDependencyTreeService) AcfShell.Shell.GetService(typeof (IWbDependencyTreeService));
			// Expects the DataContext to implement IWbDependencyItem; a null Variable makes the
			// command do nothing.
			var item = (IWbDependencyItem)DataContext;
			if (item.Variable != null)
	        {
		        svc.ShowDependencyTree(item.Variable);
	        }
        }

        private void SelectExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            IsSelected = true;
            e.Handled = true;
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        private static void IsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (TreeItemControl)d;
            var tree = WpfLinq.TryFindParent<TreeControl>(d);
          
            if ((bool)e.NewValue)
            {
                tree.SelectedControl = control;
            }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }
	}
}
