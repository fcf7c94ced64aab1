using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZalveLia.Workbench.Controls.Monitoring
{
    /// <summary>
    /// Shows the value tree of one monitored variable: its content follows the Value of the
    /// VariableInstance it is given, so the value templates render it.
    /// </summary>
    public class MonitoringItemControl : ContentControl
    {
        public static readonly DependencyProperty VariableInstanceProperty =
            DependencyProperty.Register("VariableInstance", typeof(VariableInstance), typeof(MonitoringItemControl),
                new PropertyMetadata(null, OnVariableInstanceChanged));

        public VariableInstance VariableInstance
        {
            get { return (VariableInstance)GetValue(VariableInstanceProperty); }
            set { SetValue(VariableInstanceProperty, value); }
        }

        static void OnVariableInstanceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (MonitoringItemControl)d;
            if (e.NewValue == null)
            {
                BindingOperations.ClearBinding(control, ContentProperty);
                return;
            }
            control.SetBinding(ContentProperty, new Binding("Value") { Source = e.NewValue });
        }
    }
}
