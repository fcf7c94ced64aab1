using System.Windows;

namespace NORSAREX.DeviceConfigPages.View.StartUp
{
    /// <summary>
    /// Freezable that carries a data object so that it can be bound from elements outside the visual tree.
    /// </summary>
    public class BindingProxy : Freezable
    {
        /// <summary>
        /// Dependency property backing Data.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy));

        /// <summary>
        /// Gets or sets the proxied data.
        /// </summary>
        public object Data
        {
            // Data is a dependency property so bindings set on the proxy resolve through the
            // Freezable context.
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        /// <summary>
        /// Creates a new instance of BindingProxy.
        /// </summary>
        /// <returns>Freezable</returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable requires this override so clones and frozen copies are created as
            // BindingProxy.
            return new BindingProxy();
        }
    }
}
