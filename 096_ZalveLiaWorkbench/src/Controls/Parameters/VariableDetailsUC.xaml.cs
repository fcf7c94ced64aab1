using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

namespace ZalveLia.Workbench.Controls.Parameters
{
    public partial class VariableDetailsUC : UserControl, IComponentConnector, IStyleConnector
    {
        private bool _contentLoaded;

        public VariableDetailsUC()
        {
            InitializeComponent();
        }

        void ComboBoxDataTypes_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            var combo = e.Source as ComboBox;

            if (combo != null && e.Key == Key.Return)
            {
                BindingExpression bindingExpr = combo.GetBindingExpression(ComboBox.SelectedItemProperty);

                if (bindingExpr != null)
                {
                    bindingExpr.UpdateSource();
                }
            }
        }

        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/ZalveLia.Workbench;component/controls/parameters/variabledetailsuc.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            _contentLoaded = true;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        void IStyleConnector.Connect(int connectionId, object target)
        {
            int connectionId1Local = connectionId;
            if (connectionId1Local == 1)
            {
                ((ComboBox)(target)).PreviewKeyUp += ComboBoxDataTypes_OnPreviewKeyUp;
            }
        }
    }
}
