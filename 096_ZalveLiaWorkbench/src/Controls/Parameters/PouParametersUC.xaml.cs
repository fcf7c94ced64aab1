using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Core.Authoring;
using ZalveLia.Acf.Control;
using Microsoft.VisualStudio.VSHelp;

namespace ZalveLia.Workbench.Controls.Parameters
{
    public partial class PouParametersUC : UserControl, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Grid LayoutRoot;

        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal ContentControl selectionContent;

        private bool _contentLoaded;

        public PouParametersUC()
        {
            InitializeComponent();
            DataContextChanged += CFunctionUC_DataContextChanged;
        }

        private void CFunctionUC_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldPouInfo = e.OldValue as WbPouInfo;
            if (oldPouInfo != null)
            {
                oldPouInfo.PropertyChanged -= wbPouInfoPropertyChanged;
                oldPouInfo.Variables.SelectedVariableChanged -= Variables_SelectedVariableChanged;
            }
            var pouInfo = DataContext as WbPouInfo;
            if (pouInfo != null)
            {
                pouInfo.PropertyChanged -= wbPouInfoPropertyChanged;
                pouInfo.PropertyChanged += wbPouInfoPropertyChanged;
                RegisterPouVariablesEvents();
            }
        }

        private void wbPouInfoPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == WbPouInfo.VariablesResetEventName)
            {
                RegisterPouVariablesEvents();
            }
        }

        private void RegisterPouVariablesEvents()
        {
            var pouInfo = DataContext as WbPouInfo;
            if (pouInfo != null)
            {
                pouInfo.Variables.SelectedVariableChanged -= Variables_SelectedVariableChanged;
                pouInfo.Variables.SelectedVariableChanged += Variables_SelectedVariableChanged;
                pouInfo.Variables.SelectVariables(new WbPouVariableInfo[0]);
            }
        }

        void CommandBinding_Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var pouInfo = (WbPouInfo)DataContext;

            var helpLinkedPart = pouInfo.Pou as IAcfHelpLinkedPart;
            var helpObj = (Help)AcfShell.Shell.GetService(typeof(Help));
            if (helpLinkedPart != null && ! string.IsNullOrEmpty(helpLinkedPart.HelpLink))
                helpObj.DisplayTopicFromF1Keyword(helpLinkedPart.HelpLink);
            else
                helpObj.DisplayTopicFromF1Keyword("Coll_ACP_Help.pml.parameters_view");
            e.Handled = true;
        }

        void Variables_SelectedVariableChanged(WbPouVariableCollectionInfo obj)
        {
            var pouInfo = DataContext as WbPouInfo;
            if (pouInfo == null)
                return;
            if (pouInfo.Variables.SelectedVariables.Count() == 1)
            {
                WbPouVariableInfo variableInfo = pouInfo.Variables.SelectedVariables.First();

                var mainUISrcMngr = (IWbMainUISourceManager)AcfShell.Shell.GetService(typeof(IWbMainUISourceManager));
                var sources = mainUISrcMngr.GetUISources<IWbUISource>(WbUISources.ParametersVariableSourceId, variableInfo).ToList();
                var extSource = sources.FirstOrDefault();
                var ctrlVariableDescription = extSource?.GetUserControl(variableInfo);

                // Fall back to default UIs regarding the variable kind if no external source found.
                if (ctrlVariableDescription == null)
                {
                    ctrlVariableDescription = new VariableDetailsUC();
                    ((VariableDetailsUC)ctrlVariableDescription).DataContext = variableInfo;
                }
                selectionContent.Content = ctrlVariableDescription;
            }
            else
            {
                selectionContent.Content = pouInfo;
            }
        }

        void DockPanel_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            var textBox = e.Source as TextBox;
            if (textBox != null)
            {
                BindingExpression bindingExpr = textBox.GetBindingExpression(TextBox.TextProperty);
                if (bindingExpr != null)
                {
                    bindingExpr.UpdateTarget();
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
            System.Uri resourceLocater = new System.Uri("/ZalveLia.Workbench;component/controls/parameters/pouparametersuc.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            int connectionId1Local = connectionId;
            switch (connectionId1Local)
            {

                case 1:
                    ((CommandBinding)target).Executed += CommandBinding_Help_Executed;
                    return;
                case 2:
                    LayoutRoot = (Grid)target;
                    return;
                case 3:
                    selectionContent = (ContentControl)target;
                    return;
                default:
                    _contentLoaded = true;
                    return;
            }
        }

        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            int connectionId4Local = connectionId;
            if (connectionId4Local == 4)
            {
                ((Grid)target).SourceUpdated += DockPanel_SourceUpdated;
            }
        }
    }
}
