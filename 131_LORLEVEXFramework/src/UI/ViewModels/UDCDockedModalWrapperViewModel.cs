using System.Windows;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Framework.UI.ViewModels
{
  /// <summary>
  /// View model for UDC Body Docked Modals.
  /// </summary>
  internal class UDCDockedModalWrapperViewModel : NotifyPropertyChanged
  {
    /// <summary>
    /// The content is fixed at construction and cannot be replaced.
    /// </summary>
    private readonly object m_contentViewModel;

    /// <summary>
    /// Gets the view model that contains the contents of this wrapper.
    /// </summary>
    public object ContentViewModel
    {
      get
      {
        return m_contentViewModel;
      }
    }

    /// <summary>
    /// Margin raises no change notification, so it must be set before binding.
    /// </summary>
    public Thickness Margin { get; set; }

    public UDCDockedModalWrapperViewModel(object contentViewModel)
    {
      m_contentViewModel = contentViewModel;
    }
  }
}
