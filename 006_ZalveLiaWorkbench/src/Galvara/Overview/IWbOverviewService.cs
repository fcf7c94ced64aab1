using System.ComponentModel;
using Control = System.Windows.Forms.Control;

namespace ZalveLia.Workbench.Galvara.Overview
{
  /// <summary>
  /// <see cref="IWbPouOverview"/> service interface.<br/>
  /// To get the property and event notifier.
  /// </summary>
  /// <remarks>
  /// This interface is MEF imported by any <see cref="IWbPouOverview"/>.<br/>
  /// In the WbOverviewService object, it's used to switch the various overview view on the only one that is displayed.
  /// </remarks>
  public interface IWbOverviewService : INotifyPropertyChanging, INotifyPropertyChanged
  {
    /// <summary>
    /// Overview object set.
    /// </summary>
    /// <remarks>The overview object which containt the header and the description</remarks>
    Control FormControlDisplayed { get; set; }

    /// <summary>
    /// Overview WPF control set.
    /// </summary>
    /// <remarks>The overview WPF control which containt the header and the description</remarks>
    System.Windows.Controls.Control WpfControlDisplayed { get; set; }
  }

  /// <summary>
  /// These are the names used in PropertyChanging and PropertyChanged events for the two
  /// displayed-control properties of IWbOverviewService. Each value must match its property name
  /// exactly, because listeners compare PropertyName as a string. If a property is renamed without
  /// updating its constant, its notifications go unrecognised.
  /// </summary>
  public static class WbOverviewPropertiesName
  {
    public const string FORM_CONTROL_DISPLAYED = "FormControlDisplayed";
    public const string WPF_CONTROL_DISPLAYED = "WpfControlDisplayed";
  }
}
