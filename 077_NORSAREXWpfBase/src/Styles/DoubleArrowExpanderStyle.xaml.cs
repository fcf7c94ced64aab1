using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace NORSAREX.WpfBase.Styles
{
    public class DoubleArrowExpanderStyle : ResourceDictionary, IComponentConnector, IStyleConnector
    {
        private bool _contentLoaded;

        public void EatEventsHandler(object sender, RoutedEventArgs e)
        {
            if (e.Source is Grid || e.Source is ContentPresenter)
            {
                e.Handled = true;
            }
        }
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded) return;
            _contentLoaded = true;
            var resourceLocater = new Uri("/NORSAREX.WpfBase;component/styles/doublearrowexpanderstyle.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        #region Implementation of IComponentConnector

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        void IComponentConnector.Connect(int connectionId, Object target)
        {
            _contentLoaded = true;
        }

        #endregion

        #region Implementation of IStyleConnector

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        void IStyleConnector.Connect(Int32 connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((Grid) (target)).MouseDown += EatEventsHandler;
                    break;

                case 2:
                    ((Grid) (target)).MouseDown += EatEventsHandler;
                    break;
            }
        }

        #endregion
    }
}
