/*
 * Holds one IContextMenuSuppoerted object in a dependency property so XAML can bind to it; as a
 * Freezable it can sit in resources and still take bindings.
 */
using Ccw.Simulator.Interface;
using System.Windows;

namespace Ccw.Simulator
{
    public class BindingProxy : Freezable
    {
        public IContextMenuSuppoerted Data
        {
            get { return GetValue(DataProperty) as IContextMenuSuppoerted; }
            set { SetValue(DataProperty, value); }
        }
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(IContextMenuSuppoerted), typeof(BindingProxy), new UIPropertyMetadata(null));

        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
    }
}
