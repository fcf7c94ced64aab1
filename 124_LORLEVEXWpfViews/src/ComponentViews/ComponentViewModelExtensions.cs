using System;
using System.Windows.Controls;

using LORLEVEX.PresentationModels.ViewModels;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Extension methods for component view models.
    /// </summary>
    public static class ComponentViewModelExtensions
    {
        /// <summary>
        /// Creates the component view for the given view model. A blank view is returned
        /// when the view model is missing or is a blank view model.
        /// </summary>
        /// <param name="componentViewModel">The component view model.</param>
        /// <param name="createView">The function that creates the view.</param>
        /// <returns>The created view.</returns>
        public static UserControl CreateNewComponentView(this IComponentViewModel componentViewModel, Func<UserControl> createView)
        {
            // A null view model and a BlankViewModel are treated alike, so callers never need a
            // null check before building a view.
            if (componentViewModel == null || componentViewModel is BlankViewModel)
            {
                return new BlankView();
            }

            // createView is only invoked for a real view model, so view constructors that cast the
            // view model never see null or a blank one.
            return createView();
        }
    }
}
