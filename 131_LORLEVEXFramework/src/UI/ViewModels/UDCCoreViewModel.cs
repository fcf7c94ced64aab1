using System.Diagnostics;
using LORLEVEX.Framework.Contracts.UI.Interfaces.Models;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Framework.UI.ViewModels
{
  /// <summary>
  /// The ViewModel for the UDCCore
  /// </summary>
  internal class UDCCoreViewModel : NotifyPropertyChanged
  {
    /// <summary>
    /// Header, Footer and NavigationPanel are stored on this model, and the setters add
    /// notification.
    /// </summary>
    private readonly IUDCCoreModel m_udcCoreModel;
    private IUDCCoreBlockingItemModel m_udcCoreBlockingItemModel;
    private IUDCCoreBlockingItemModel m_udcCoreBodyBlockingItemModel;
    private bool m_isBlocking;
    private bool m_isFullNavFooterBlocking;

    internal UDCCoreViewModel(IUDCCoreModel udcCoreModel)
    {
      m_udcCoreModel = udcCoreModel;
      // The shell starts unblocked.
      m_isBlocking = false;
    }

    /// <summary>
    /// Gets or sets an IViewModel to use in the header
    /// </summary>
    public object Header
    {
      get
      {
        return m_udcCoreModel.HeaderViewModel;
      }
      set
      {
        m_udcCoreModel.HeaderViewModel = value;
        RaisePropertyChanged("Header");
      }
    }

    /// <summary>
    /// Gets or sets an IViewModel to use in the footer
    /// </summary>
    public object Footer
    {
      get
      {
        return m_udcCoreModel.FooterViewModel;
      }
      set
      {
        m_udcCoreModel.FooterViewModel = value;
        RaisePropertyChanged("Footer");
      }
    }

    /// <summary>
    /// Gets or sets an IViewModel to use in the NavigationPanel
    /// </summary>
    public object NavigationPanel
    {
      get
      {
        return m_udcCoreModel.NavigationPanelViewModel;
      }
      set
      {
        m_udcCoreModel.NavigationPanelViewModel = value;
        RaisePropertyChanged("NavigationPanel");
      }
    }

    /// <summary>
    /// IsBlocking and IsFullNavFooterBlocking are independent flags, and neither one sets the
    /// other.
    /// </summary>
    public bool IsBlocking
    {
      get
      {
        return m_isBlocking;
      }
      set
      {
        m_isBlocking = value;
        RaisePropertyChanged("IsBlocking");
      }
    }

    public bool IsFullNavFooterBlocking
    {
      get
      {
        return m_isFullNavFooterBlocking;
      }
      set
      {
        m_isFullNavFooterBlocking = value;
        RaisePropertyChanged("IsFullNavFooterBlocking");
      }
    }

    /// <summary>
    /// Gets or sets an IViewModel to provide to the blocking items.
    /// </summary>
    public IUDCCoreBlockingItemModel BodyBlockingItemModel
    {
      // BodyBlockingItemModel is backed by m_udcCoreBlockingItemModel and BlockingItemModel by
      // m_udcCoreBodyBlockingItemModel, so the field names are crossed relative to the property
      // names.
      get
      {
        return m_udcCoreBlockingItemModel;
      }
      set
      {
        m_udcCoreBlockingItemModel = value;
        RaisePropertyChanged("BodyBlockingItemModel");
      }
    }

    public IUDCCoreBlockingItemModel BlockingItemModel
    {
      get
      {
        return m_udcCoreBodyBlockingItemModel;
      }
      set
      {
        m_udcCoreBodyBlockingItemModel = value;
        RaisePropertyChanged("BlockingItemModel");
      }
    }

		/// <summary>
		/// Because of the Conditional attribute, calls to this method are compiled only when DEBUG
		/// is defined.
		/// </summary>
		[Conditional("DEBUG")]
    private static void SetBindingErrorTraceListener()
    {
      // Reports only binding errors at Error level, with no trace options.
      BindingErrorTraceListener.SetTrace(BindingErrorTraceListener.ShowMessage, SourceLevels.Error, TraceOptions.None);
    }
  }
}
