/*
 * Wraps a content view model with layout values for a fitted modal. Height and width default to
 * NaN, which WPF treats as auto-size; the margin starts at 0 and the space above and below starts
 * at equal weights of 1. Setting VerticalPosition recomputes both weights.
 */
using System.Windows;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Framework.UI.ViewModels
{
  internal class UDCFittedModalWrapperViewModel : NotifyPropertyChanged
  {
    private readonly object m_contentViewModel;
    private double m_verticalPosition;

    public UDCFittedModalWrapperViewModel(object contentViewModel)
    {
      m_contentViewModel = contentViewModel;
      Height = double.NaN;
      Width = double.NaN;
      Margin = new Thickness(0);
      TopVerticalWeight = 1;
      BottomVerticalWeight = 1;
    }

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

    public double Height { get; set; }

    public double RowHeight { get; set; }

    public Thickness Margin { get; set; }

    public double Width { get; set; }

    public double TopVerticalWeight { get; set; }

    public double BottomVerticalWeight { get; set; }

    public double VerticalPosition
    {
      get
      {
        return m_verticalPosition;
      }
      set
      {
        m_verticalPosition = value;
        CalculatePositioning();
      }
    }

    /// <summary>
    /// After a set, the two weights sum to 1; e.g. position 0.25 gives top 0.25 and bottom 0.75.
    /// </summary>
    private void CalculatePositioning()
    {
      TopVerticalWeight = m_verticalPosition;
      BottomVerticalWeight = 1 - m_verticalPosition;
    }
  }
}
