using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.Properties;
using TabControl = System.Windows.Controls.TabControl;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    ///     Interface for Data Type Region View Model
    /// </summary>
    /// <remarks>
    ///     Requirement BR12
    /// </remarks>
    public interface IDataTypeRegionViewModel : IPageLayoutViewModel, IDirtyState, INotifyPropertyChanged, IValidationState, ISetFocus
    {
        /// <summary>
        ///     List of items to be displayed in the tab control
        /// </summary>
        IReadOnlyCollection<TabControlItem> TabControlItems { get;}

        /// <summary>
        ///     Currently selected tab item
        /// </summary>
        object SelectedItem { get; set; }
    }
}
