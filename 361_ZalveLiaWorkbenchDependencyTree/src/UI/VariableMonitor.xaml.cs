/*
 * Code-behind for a XAML user control that shows monitored variable values. It exposes ValueWidth,
 * defaulting to 200, and IsContextMenuOpen, which its own ContextMenuOpening and
 * ContextMenuClosing handlers keep in step with the context menu. The EditVariable handlers take
 * the ValueBase from the DataContext of the element that raised the command. They open the debug
 * variable edit dialog on its subscription when the service resolves, the instance is online and a
 * subscription exists.
 */
using System.Windows;
using System.Windows.Controls;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Aam.DebugVariableControl;
using ZalveLia.Workbench.Controls.Monitoring;

namespace ZalveLia.Workbench.DependencyTree.UI
{
    /// <summary>
    /// Interaction logic for VariableMonitorUC.xaml
    /// </summary>
    public partial class VariableMonitorUC
    {
        public static readonly DependencyProperty ValueWidthProperty =
            DependencyProperty.Register(
                "ValueWidth",
                typeof(double),
                typeof(VariableMonitorUC),
                new PropertyMetadata(200d));

        /// <summary>
        /// Set true on opening and false on closing, letting bindings react while the menu is
        /// shown.
        /// </summary>
        public static readonly DependencyProperty IsContextMenuOpenProperty =
            DependencyProperty.Register(
                "IsContextMenuOpen",
                typeof(bool),
                typeof(VariableMonitorUC),
                new PropertyMetadata(false));

        public VariableMonitorUC()
        {
            InitializeComponent();

            ContextMenuOpening += VariableMonitorUC_ContextMenuOpening;
            ContextMenuClosing += VariableMonitorUC_ContextMenuClosing;
        }

        #region Events

        private void VariableMonitorUC_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            IsContextMenuOpen = true;
        }

        private void VariableMonitorUC_ContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            IsContextMenuOpen = false;
        }

        #endregion

        #region Properties

        public double ValueWidth
        {
            get { return (double)GetValue(ValueWidthProperty); }
            set { SetValue(ValueWidthProperty, value); }
        }

        public bool IsContextMenuOpen
        {
            get { return (bool)GetValue(IsContextMenuOpenProperty); }
            // The private setter leaves the two context menu handlers as the class's only writers.
            private set { SetValue(IsContextMenuOpenProperty, value); }
        }

        #endregion

        private void EditVariable_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            var service = AcfShell.Shell.GetService(typeof(SWbDebugVariableControl)) as IWbDebugVariableControl;

            // The direct cast makes a ValueBase DataContext on the sender a precondition; any
            // other type throws.
            var value = (ValueBase)element.DataContext;
            if (service != null && value.Instance.IsOnline && value.Subscription != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
            // Marked handled in both branches, so the query never bubbles to outer bindings.
            e.Handled = true;
        }

        private void EditVariable_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            var service = AcfShell.Shell.GetService(typeof(SWbDebugVariableControl)) as IWbDebugVariableControl;
            var value = (ValueBase)element.DataContext;
            if (service != null && value.Instance.IsOnline && value.Subscription != null)
            {
                service.ShowDialog(value.Subscription);
                // Handled only once the dialog opens; otherwise the command keeps routing to other
                // bindings.
                e.Handled = true;
            }
        }
    }
}
