/*
 * Exposes an observable collection of user controls, so bound views see controls added or removed
 * at runtime.
 */
namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    using System.Collections.ObjectModel;
    using System.Windows.Controls;

    public interface IToolBarViewModel
    {
        #region properties

        ObservableCollection<UserControl> UserControlCollection { get; }

        #endregion properties
    }
}
