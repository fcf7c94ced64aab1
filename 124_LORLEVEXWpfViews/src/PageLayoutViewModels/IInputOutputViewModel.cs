/*
 * Declares a data page layout view model that presents a data type's name and size as text, lists
 * its members for a data grid, and reports whether validation errors exist.
 */
namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    #region import list

    using System.Collections.Generic;
    using System.ComponentModel;

    #endregion

    public interface IInputOutputViewModel : IDataPageLayoutViewModel, INotifyPropertyChanged
    {
        #region public properties

        string DataTypeName { get; }

        string DataTypeSize { get; }

        IReadOnlyList<PresentationModels.IDatatypeMember> DataGridItemsSource { get; }

        bool IsParameterColumnVisible { get; }

        #endregion

        #region public methods

        bool HasValidationErrors();

        #endregion
    }
}
