/*
 * Freezable holder for a single object exposed as ParentViewModel. Because it derives from
 * Freezable, an instance declared in XAML resources can take part in data binding and pass a
 * parent's view model along.
 */
using System.Windows;

namespace LORLEVEX.WpfViews
{
    public class ParentBindingProxy : Freezable
    {
        #region Dependency Properties

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("ParentViewModel", typeof(object), typeof(ParentBindingProxy), new UIPropertyMetadata());

        #endregion

        #region Properties

        public object ParentViewModel
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        #endregion

        #region Freezable Members

        /// <summary>
        /// Freezable needs this factory for cloning, and it returns a new, empty proxy.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new ParentBindingProxy();
        }

        #endregion
    }
}
